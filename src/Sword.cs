using UnityEngine;

/// <summary>
/// The sword lying on the altar.
/// </summary>
public class Sword : MonoBehaviour
{
    public static Sword Instance { get; private set; }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    private void Awake()
    {
        Instance = this;
    }
}
