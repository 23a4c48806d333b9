/*
 * Spins the object on each physics step by direction times speed times the fixed step, in degrees;
 * for example, 90 on y at 0.02 gives 1.8. A smooth value of 1 applies the full step, and lower
 * values apply a fraction of it.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    [SerializeField] private Vector3 _direction;
    [SerializeField] private float _speed;
    [SerializeField] private float _smooth = 1;

    private void FixedUpdate()
    {
        Vector3 eulerAngles = transform.rotation.eulerAngles;
        Vector3 targetRotation = eulerAngles + _direction * _speed * Time.fixedDeltaTime;
        transform.rotation = Quaternion.Lerp(Quaternion.Euler(eulerAngles), Quaternion.Euler(targetRotation), _smooth);
    }
}
