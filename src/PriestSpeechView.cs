/*
 * Adds a continue button and a switchable font to the typed speech view. Any new text hides the
 * button first. ShowTextWithContinueButton passes a finish callback so the button appears only
 * after the last character has been typed. Showing the view also hides the button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PriestSpeechView : SpeechView
{
    [SerializeField]
    private GameObject continueButton;
    [SerializeField]
    private Font normalFont;
    [SerializeField]
    private Font bullshitFont;
    [SerializeField]
    private int normalSize;
    [SerializeField]
    private int bullshitSize;


    /// <summary>
    /// Swaps the font and its size together, so the two always come from the same pair.
    /// </summary>
    public void SetFontBullshit(bool isBullshit)
    {
        speechText.font = isBullshit ? bullshitFont : normalFont;
        speechText.fontSize = isBullshit ? bullshitSize : normalSize;
    }

    public override void ShowText(string text, AudioSource specificAudio = null, Action onFinish = null)
    {
        continueButton.SetActive(false);
        base.ShowText(text, specificAudio, onFinish);
    }

    public void ShowTextWithContinueButton(string text, AudioSource specificAudio = null)
    {
        continueButton.SetActive(false);
        // The callback runs from SpeechView's coroutine once typing ends. If the text is replaced
        // or the view is hidden first, the callback does not run and the button stays hidden.
        ShowText(text, specificAudio, () =>
        {
            continueButton.SetActive(true);
        });
    }

    protected override void OnShow()
    {
        base.OnShow();

        continueButton.SetActive(false);
    }
}
