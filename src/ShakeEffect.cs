using UnityEngine;

/// <summary>
/// Shakes its object around its resting place for a while, then puts it back.
/// </summary>
public class ShakeEffect : MonoBehaviour
{
    private const float STRENGTH = 0.2f;

    private Vector3 restPosition;
    private float duration;
    private float timeLeft;
    private bool diesDown;

    /// <summary>
    /// diesDown makes the shake weaken until it stops; otherwise it stays at full strength.
    /// </summary>
    public void Shake(float duration = 0.5f, bool diesDown = true)
    {
        if (timeLeft <= 0)
        {
            restPosition = transform.localPosition;
        }

        this.duration = duration;
        this.diesDown = diesDown;
        timeLeft = duration;
    }

    private void Update()
    {
        if (timeLeft <= 0)
        {
            return;
        }

        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            transform.localPosition = restPosition;
            return;
        }

        float strength = diesDown ? STRENGTH * timeLeft / duration : STRENGTH;
        transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * strength;
    }
}
