/*
 * Replays the particle system in ps. Every half second it checks whether the system and its
 * children have finished, and if so stops it, waits a second and plays it again.
 */
using System.Collections;
using UnityEngine;


[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShurikenReplay : MonoBehaviour
{
    public ParticleSystem ps;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }
    IEnumerator CheckIfAlive()
    {
        // The loop runs until ps becomes null.
        while (ps!=null)
        {
            yield return new WaitForSeconds(0.5f);
            if( ! ps.IsAlive(true) )
            {
                ps.Stop();
                yield return new WaitForSeconds(1f);
                ps.Play();
            }
        }
    }
}
