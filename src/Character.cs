/*
 * Base behaviour for on-screen figures: exactly one child of a container is shown as the current
 * pose, and a coroutine can run a follow-up action after a configurable wait.
 */
using UnityEngine;
using System.Collections;
using System;

public class Character : MonoBehaviour
{

    [SerializeField]
    private GameObject stateSpritesContainer;

    protected float delayDuration = 1.0f;

    /// <summary>
    /// Activates only the child matching sprite and hides all others; stopping "Delay" cancels any
    /// pending follow-up, so a newer pose is not replaced by an older timed one.
    /// </summary>
    protected void SetSprite(GameObject sprite)
    {
        foreach (Transform child in stateSpritesContainer.transform)
        {
            child.gameObject.SetActive(child.gameObject == sprite);
        }

        StopCoroutine("Delay");
    }

    /// <summary>
    /// The wait length is read when the coroutine first runs, not when it resumes; onDelay may be
    /// null.
    /// </summary>
    protected IEnumerator Delay(Action onDelay)
    {
        yield return new WaitForSeconds(delayDuration);

        if (onDelay != null)
        {
            onDelay();
        }
    }
}
