/// <summary>
/// The shake of the main camera.
/// </summary>
public class CameraShake : ShakeEffect
{
    public static CameraShake Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
