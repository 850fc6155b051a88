/*
 * Plays each effect in array order at a random local offset inside the area box, pausing delay
 * seconds after each; SpawnEffects must be run as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class RandomParticles : MonoBehaviour
{
    public ParticleSystem[] effects;
    public Vector3 area;//Effects are placed within plus or minus this from the centre
    public float delay;

    WaitForSeconds effectWait;

    void Awake()
    {
        // Built once here, so changing delay afterwards has no effect.
        effectWait = new WaitForSeconds(delay);
    }

    public IEnumerator SpawnEffects()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].transform.localPosition = new Vector3(Random.Range(-area.x, area.x), Random.Range(-area.y, area.y), Random.Range(-area.z, area.z));
            effects[i].Play();
            yield return effectWait;
        }
    }
}
