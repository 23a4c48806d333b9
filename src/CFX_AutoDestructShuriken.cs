/*
 * Polls its particle system every half second and, once the system and its children have no live
 * particles, either deactivates or destroys the object.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    /// <summary>
    /// OnEnable restarts the check, so a deactivated object that is enabled again is watched anew.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {		
        ParticleSystem ps = GetComponent<ParticleSystem>();
	
        while(true && ps != null)
        {
            yield return new WaitForSeconds(0.5f);

            if(!ps.IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                    break;
                }
                else
                {
                    Destroy(this.gameObject);
                    break;
                }
            }
        }
    }
}
