/*
 * Drives the priest character through a speech bubble view that follows the priest on screen and
 * through sprite and sound changes for standing, walking, aiming and striking with the sword. The
 * game states call these methods to script the ritual and the sacrifice. The speech view is
 * created in Awake, so every speech method relies on Awake having run first.
 */
using UnityEngine;


public class Priest : Character {
    [SerializeField] private PriestSpeechView speechViewPrefab;
    [SerializeField] private Transform speechViewLocator;

    [Header("Sounds")]
    [SerializeField] private AudioSource grabSwordSound;
    [SerializeField] private AudioSource liftSwordSound;
    [SerializeField] private AudioSource killDeniedSound;

    [SerializeField][Header("States")] private GameObject standSprite;
    [SerializeField] private GameObject standWithSwordSprite;
    [SerializeField] private GameObject walkSprite;
    [SerializeField] private GameObject aimSprite;
    [SerializeField] private GameObject strikeSprite;



    /// <summary>
    /// Created in Awake from speechViewPrefab and moved beside the priest every frame in Update.
    /// </summary>
    private PriestSpeechView speechView;


    /// <summary>
    /// Shows text in the speech view, optionally with a specific mumble clip. Every speech method
    /// sets the font from isBullshit, so an earlier choice never carries over.
    /// </summary>
    public void Say(string text, AudioSource specificAudioMumble = null, bool isBullshit = false)
    {
        speechView.SetFontBullshit(isBullshit);
        speechView.ShowText(text, specificAudioMumble);
    }


    /// <summary>
    /// Works like Say but shows a continue button, and the calling states wait for A or Space
    /// themselves.
    /// </summary>
    public void SayWithContinueButton(string text, AudioSource specificAudioMumble = null, bool isBullshit = false)
    {
        speechView.SetFontBullshit(isBullshit);
        speechView.ShowTextWithContinueButton(text, specificAudioMumble);
    }


    /// <summary>
    /// Shows the text at once without a mumble clip, as PonderState does for its growing dots.
    /// </summary>
    public void SayInstant(string text, bool isBullshit = false)
    {
        speechView.SetFontBullshit(isBullshit);
        speechView.ShowTextInstant(text);
    }


    public void ShutUp()
    {
        speechView.Hide();
    }


    public void Stand()
    {
        SetSprite(standSprite);
    }


    /// <summary>
    /// Hides the shared sword object so that the priest's sword-holding sprite takes its place.
    /// </summary>
    public void GrabSword()
    {
        Sword.Instance.Hide();
        SetSprite(standWithSwordSprite);
        Audio.Instance.PlaySound(grabSwordSound);
    }


    public void DenyKill()
    {
        Audio.Instance.PlaySound(killDeniedSound);
    }


    public void Walk()
    {
        SetSprite(walkSprite);
    }


    public void Aim()
    {
        Audio.Instance.PlaySound(liftSwordSound);
        SetSprite(aimSprite);
    }


    public void Strike()
    {
        SetSprite(strikeSprite);
    }


    private void Awake()
    {
        speechView = UIView.InstantiateView(speechViewPrefab);

        SetSprite(standSprite);
    }


    private void Update()
    {
        // The canvas is looked up each frame. The locator's world position is then converted to
        // canvas space to keep the bubble beside the priest.
        var currentCanvas = FindObjectOfType<Canvas>();
        speechView.transform.position = CanvasHelper.WorldToCanvasPosition(currentCanvas, speechViewLocator.position);
    }

    /// <summary>
    /// Makes the same sprite change as GrabSword but without the grab sound. SacrificeWalkState
    /// uses it when the priest arrives at a player.
    /// </summary>
    internal void StandWithSword() {
        Sword.Instance.Hide();
        SetSprite(standWithSwordSprite);
    }
}
