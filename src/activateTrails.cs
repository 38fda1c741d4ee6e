/*
 * Each frame, collects every legacy particle emitter under this object, inactive ones included,
 * and enables or disables them all to match FlyScript.wingTrails.
 */
using UnityEngine;

public class activateTrails : MonoBehaviour
{
    public Component[] emitters;

    void Update()
    {
        emitters = GetComponentsInChildren<ParticleEmitter>(true);
        if (FlyScript.wingTrails)

        {
            foreach (ParticleEmitter e in emitters)
            {
                e.enabled = true;
            }
        }
        else
        {
            foreach (ParticleEmitter e in emitters)
            {
                e.enabled = false;
            }
        }
    }
}
