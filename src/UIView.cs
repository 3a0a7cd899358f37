/*
 * Base for views that are shown and hidden by activating their GameObject. Show and Hide do
 * nothing when the view is already in that state. Awake hides any view not yet shown or hidden, so
 * views start hidden. Update forwards to UpdateWhileOpen only while shown.
 */
using UnityEngine;

public class UIView : MonoBehaviour
{
    private bool isInitialized;
    private bool isShown;
    
    /// <summary>
    /// Clones the prefab under the first Canvas found, keeping local values rather than world
    /// position. It then resets scale to 1 and local position to zero.
    /// </summary>
    public static T InstantiateView<T>(T prefab) where T : UIView
    {
        Canvas canvas = FindObjectOfType<Canvas>();
        T view = Instantiate(prefab);
        view.transform.SetParent(canvas.transform, false);
        view.transform.localScale = Vector3.one;
        view.transform.localPosition = Vector3.zero;
        return view;
    }

    public virtual void Show()
    {
        if (isShown)
        {
            return;
        }

        // The flags are set before OnShow. Activating the object there can run Awake for the first
        // time, and Awake must see isInitialized true or it would deactivate the view again.
        isInitialized = true;
        isShown = true;
        OnShow();
    }

    public virtual void Hide()
    {
        if (!isShown)
        {
            return;
        }

        isInitialized = true;
        isShown = false;
        OnHide();
    }

    protected virtual void OnShow()
    {
        gameObject.SetActive(true);
    }

    protected virtual void OnHide()
    {
        gameObject.SetActive(false);
    }

    protected virtual void Awake()
    {
        // Show or Hide calls made before Awake has run win over this default.
        if (!isInitialized)
        {
            gameObject.SetActive(false);
        }
    }

    protected virtual void Update()
    {
        if (isShown)
        {
            UpdateWhileOpen();
        }
    }

    protected virtual void UpdateWhileOpen()
    {
    }
}
