
/// <summary>
/// Sets the Z rotation from elapsed time, at 50 degrees per second in the negative direction.
/// </summary>
public class RotationItem : UnityEngine.MonoBehaviour
{
    private void Update()
    {
        this.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, -UnityEngine.Time.time * 50);
    }

}
