/*
 * A block that hides itself after a set delay when touched by an object carrying a PlayerManager,
 * and reappears one second later.
 */
using System.Collections;
using UnityEngine;

public class DisappearBlock : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before hiding, limited to the range 0 to 1 in the inspector.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField] private float _timeToDisable;

    private bool _isDisabled;
    private Collider _collider;
    private MeshRenderer _meshRenderer;

    private void Start()
    {
        _collider = GetComponent<Collider>();
        _meshRenderer = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// The flag stays set for the whole cycle, so touches during the delay or the hidden second
    /// start no second routine.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if(!_isDisabled && collision.gameObject.TryGetComponent(out PlayerManager _))
        {
            StartDisabling();
        }
    }
    
    private void StartDisabling()
    {
        StartCoroutine(DisablingRoutine());
    }

    private IEnumerator DisablingRoutine()
    {
        _isDisabled = true;
        yield return new WaitForSeconds(_timeToDisable);
        _collider.enabled = false;
        _meshRenderer.enabled = false;
        yield return new WaitForSeconds(1);
        _isDisabled = false;
        _collider.enabled = true;
        _meshRenderer.enabled = true;
    }
}
