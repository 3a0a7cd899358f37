using UnityEngine;

/// <summary>
/// Moves the camera to a target's x and y, keeping its own z.
/// </summary>
public class CameraFollowEffect : MonoBehaviour
{
    private const float SPEED = 2f;

    private Transform target;

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void SetPosition(Transform target)
    {
        this.target = target;
        transform.position = GetTargetPosition();
    }

    private Vector3 GetTargetPosition()
    {
        return new Vector3(target.position.x, target.position.y, transform.position.z);
    }

    /// <summary>
    /// Glides a share of the remaining way each frame.
    /// </summary>
    private void Update()
    {
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, GetTargetPosition(), SPEED * Time.deltaTime);
        }
    }
}
