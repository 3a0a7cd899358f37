using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one GameObject per tutorial page, in list order, from the first. Showing the view always
/// restarts at the first page. The frames list must hold at least one entry.
/// </summary>
public class TutorialView : UIView
{
    [SerializeField]
    private List<GameObject> frames;

    private int frameIndex;


    protected override void OnShow()
    {
        base.OnShow();

        frameIndex = 0;
        frames.ForEach(x => x.SetActive(false));
        frames[frameIndex].SetActive(true);
    }

    public bool GotoNextFrame()
    {
        // With 3 frames, calls from the first page go to index 1, then 2, then 3. They return
        // true, true, then false.
        frameIndex++;

        // Every frame is hidden before the bounds check, so stepping past the end leaves none
        // shown.
        frames.ForEach(x => x.SetActive(false));
        if (frameIndex >= frames.Count)
        {
            return false;
        }
        else
        {
            frames[frameIndex].SetActive(true);
            return true;
        }
    }
}
