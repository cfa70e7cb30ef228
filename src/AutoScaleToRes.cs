/*
 * Sets a uniform local scale from GameDetails.GetAutoScale once at Start. It applies it
 * immediately, or with ShouldDelay it waits for the end of the frame through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class AutoScaleToRes : MonoBehaviour
{
    public bool ShouldDelay = false;

    void Start()
    {
        if (enabled && transform != null)
        {
            if (ShouldDelay)
			    StartCoroutine(delay());
            else
                transform.localScale = new Vector3(GameDetails.GetAutoScale(), GameDetails.GetAutoScale(), GameDetails.GetAutoScale());
        }
    }

    IEnumerator delay()
    {
        yield return new WaitForEndOfFrame();
        transform.localScale = new Vector3(GameDetails.GetAutoScale(), GameDetails.GetAutoScale(), GameDetails.GetAutoScale());
		
    }
}
