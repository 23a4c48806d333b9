/*
 * While the player is inside this trigger, the player and the camera rig are parented to this
 * object so they move with it; leaving detaches both to the scene root.
 */
using UnityEngine;

public class ParentMovement : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerManager>())
        {
            other.transform.SetParent(transform);
            FindObjectOfType<CameraManager>().transform.SetParent(transform);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<PlayerManager>())
        {
            other.transform.SetParent(null);
            FindObjectOfType<CameraManager>().transform.SetParent(null);
        }
    }
}
