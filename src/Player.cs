/*
 * A seated participant figure. Its public methods switch the pose sprite, and some chain a second
 * pose after the inherited delay, play sounds or toggle vote prompts. The speech bubble view is
 * created on wake and repositioned every frame over a world-space anchor converted to canvas
 * coordinates. The sword poses hide the shared Sword when this figure holds it and show it again
 * when it is put back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Player : Character {

    /// <summary>
    /// Used as an index into buttonSprites, so it must be within that list's range.
    /// </summary>
    public int PlayerIndex;
    public bool IsInfidel = false;

    [SerializeField, Header("States")]
    private GameObject performingSprite;

    [SerializeField]
    private GameObject sitSprite;

    [SerializeField]
    private GameObject bowSprite;

    [SerializeField]
    private GameObject acceptSwordSprite;

    [SerializeField]
    private GameObject giveSwordSprite;

    [SerializeField]
    private GameObject holdSwordSprite;

    [SerializeField]
    private GameObject holdSwordListenSprite;

    [SerializeField]
    private GameObject reachSwordSprite;

    [SerializeField]
    private GameObject bowToDieSprite;

    [SerializeField]
    private GameObject dieSprite;

    [SerializeField]
    private GameObject deadSprite;

    [SerializeField]
    private GameObject fleeSprite;

    [SerializeField, Header("Sounds")]
    private AudioSource beheadSound;

    [SerializeField]
    private AudioSource runawaySound;

    [SerializeField, Header("Other")]
    private PlayerSpeechView speechViewPrefab;

    [SerializeField]
    private List<GameObject> buttonSprites;

    [SerializeField]
    private GameObject mouseLeftSprite;

    [SerializeField]
    private GameObject mouseRightSprite;

    [SerializeField]
    private Transform speechViewLocator;

    [SerializeField]
    public Transform PriestWalkTarget;

    private PlayerSpeechView speechView;

    /// <summary>
    /// Places the bubble immediately instead of waiting for the next Update; needs Awake to have
    /// created speechView.
    /// </summary>
    public void Initialize()
    {
      Vector3 location = CanvasHelper.WorldToCanvasPosition(UnityEngine.Object.FindObjectOfType<Canvas>(), speechViewLocator.position);

        speechView.transform.position = location;
    }
    public void Say(string text)
    {
        speechView.ShowText(text);
    }

    public void ShutUp()
    {
        speechView.Hide();
    }

    public void Perform()
    {
        SetSprite(performingSprite);
    }

    public void SitUp()
    {
        SetSprite(sitSprite);
    }

    public void BowDown()
    {
        SetSprite(bowSprite);
    }

    /// <summary>
    /// Shows the reach pose first; after the delay the shared sword is hidden and the hold pose
    /// appears. Any pose change before then stops the pending Delay, so the sword is not hidden.
    /// </summary>
    public void TakeSword()
    {
        SetSprite(reachSwordSprite);

        StartCoroutine("Delay", new Action(delegate () {
            Sword.Instance.Hide();
            SetSprite(holdSwordSprite);
        }));
    }

    public void PassSword()
    {
        SetSprite(giveSwordSprite);

        StartCoroutine("Delay", new Action(delegate () {
            SetSprite(bowSprite);
        }));
    }

    public void AcceptSword()
    {
        SetSprite(acceptSwordSprite);

        StartCoroutine("Delay", new Action(delegate () {
            SetSprite(holdSwordSprite);
        }));
    }

    public void ListenWithSword()
    {
        SetSprite(holdSwordListenSprite);
    }

    /// <summary>
    /// The hold pose stays until the delay ends; only then is the sword shown and the figure bows.
    /// </summary>
    public void PutSwordBack()
    {
        SetSprite(holdSwordSprite);

        StartCoroutine("Delay", new Action(delegate () {
            Sword.Instance.Show();
            SetSprite(bowSprite);
        }));
    }

    public void BowToDie()
    {
        SetSprite(bowToDieSprite);
    }

    /// <summary>
    /// StartCoroutine runs Delay up to its first yield immediately, so this wait is built with 0.5
    /// seconds; setting 1.5 afterwards affects only later timed poses, e.g. a later PassSword then
    /// waits 1.5 seconds instead of 1.0.
    /// </summary>
    public void Die()
    {
        SetSprite(dieSprite);
        Audio.Instance.PlaySound(beheadSound);

        delayDuration = 0.5f;

        StartCoroutine("Delay", new Action(delegate () {
            SetSprite(deadSprite);
        }));

        delayDuration = 1.5f;
    }

    public void Flee()
    {
        SetSprite(fleeSprite);
        Audio.Instance.PlaySound(runawaySound);
    }

    /// <summary>
    /// Shows this player's button prompt and one mouse prompt, left for the leftmost player and
    /// right otherwise; other prompts shown earlier stay until HideVoteButton runs.
    /// </summary>
    public void ShowVoteButton(bool isLeftMostPlayer)
    {
        buttonSprites[PlayerIndex].SetActive(true);

        mouseLeftSprite.SetActive(isLeftMostPlayer);
        mouseRightSprite.SetActive(!isLeftMostPlayer);
    }

    public void HideVoteButton()
    {
        buttonSprites.ForEach(x => x.SetActive(false));

        mouseLeftSprite.SetActive(false);
        mouseRightSprite.SetActive(false);
    }

    /// <summary>
    /// SitUp may run before speechView exists because setting a pose does not touch the bubble;
    /// Say, ShutUp and Initialize need it.
    /// </summary>
    private void Awake()
    {
        SitUp();
        HideVoteButton();

        speechView = UIView.InstantiateView(speechViewPrefab);
    }

    private void Update()
    {
        // Looks up a Canvas and converts the anchor every frame, so the bubble follows the figure.
        Vector3 location = CanvasHelper.WorldToCanvasPosition(UnityEngine.Object.FindObjectOfType<Canvas>(), speechViewLocator.position);

        speechView.transform.position = location;
    }
}
