/*
 * Plays each idle animation in array order, 0.25 s apart, then keeps yielding without playing more
 * until the coroutine is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayIdleAnimations : MonoBehaviour
{
    WaitForSeconds delay = new WaitForSeconds(0.25f);

    public IEnumerator EnableIdleAnims(Animation[] idleAnims)
    {
        int i = -1;
        while (true)
        {
            i++;
            if (i < idleAnims.Length)
            {
                idleAnims[i].Play();
            }

            yield return delay;
        }
    }
}
