/*
 * Types a line of text into a UI Text one character at a time and plays a mumble sound at word
 * starts. It can call a callback when typing ends. ShowText shows the view, stores the callback
 * and restarts the typing coroutine. Hiding the view, or calling ShowTextInstant, stops the
 * coroutine, so the stored callback is not called. The coroutine is started and stopped by its
 * string name, because only that form lets StopCoroutine with the name find and end it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpeechView : UIView
{
    [SerializeField]
    protected Text speechText;
    [SerializeField]
    private AudioSource mumbleSound;

    /// <summary>
    /// The elapsed seconds after which mumbling may play. It is 0 for mumbling at every word, or
    /// 10000 when a specific clip is playing, which in practice silences mumbling.
    /// </summary>
    private float mumbleDelay;
    private Action onFinish;


    public virtual void ShowText(string text, AudioSource specificAudio = null, Action onFinish = null)
    {
        // Show comes first: Unity cannot start a coroutine on an inactive GameObject, and showing
        // activates it.
        Show();

        this.onFinish = onFinish;

        if (specificAudio)
        {
            mumbleDelay = 10000.0f;
            Audio.Instance.PlaySound(specificAudio);
        }
        else
        {
            mumbleDelay = 0.0f;
        }

        speechText.text = string.Empty;

        // Stopping any running typing first keeps two coroutines from writing into the same Text.
        StopCoroutine("SayOverTime");
        StartCoroutine("SayOverTime", text);
    }

    public void ShowTextInstant(string text)
    {
        StopCoroutine("SayOverTime");
        speechText.text = text;
    }

    protected override void OnHide()
    {
        base.OnHide();

        StopCoroutine("SayOverTime");
    }

    IEnumerator SayOverTime(string totalText)
    {
        string subText = string.Empty;

        float timeStart = Time.timeSinceLevelLoad;

        foreach (var c in totalText)
        {
            // Mumble fires on the first character and on every space or newline. For "Hi you", it
            // plays at 'H' and at the space.
            if (c == ' ' || c == '\n' || subText == string.Empty)
            {
                float delta = Time.timeSinceLevelLoad - timeStart;
                if (delta >= mumbleDelay)
                {
                    Audio.Instance.PlaySound(mumbleSound);
                }
            }
            subText += c;
            speechText.text = subText;
            // Pauses are 0.1 s after '.' or a newline and 0.02 s otherwise. "Hi. Go" takes
            // 0.02+0.02+0.1+0.02+0.02+0.02 = 0.2 s.
            if (c == '\n' || c == '.')
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.02f);
            }
        }

        if (onFinish != null)
        {
            // Cleared before the call so it runs at most once, and a callback that shows the next
            // text keeps that text's own callback.
            Action finish = onFinish;
            onFinish = null;
            finish();
        }
    }
}
