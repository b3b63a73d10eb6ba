using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 3D提示文字. The pooled "ShowText3d": shows m_showString (for example "血量 - 10") in the scene,
/// floats up for showTime seconds and goes back to the pool.
/// </summary>
public class ShowText3D : MonoBehaviour
{
    public Text m_text;

    /// <summary>
    /// Set by the caller before Initlization.
    /// </summary>
    public string m_showString;

    public float showTime = 1f;

    public float upSpeed = 2f;

    private float timer;

    private bool isShow = false;

    public void Initlization()
    {
        m_text.text = m_showString;
        timer = 0;
        isShow = true;
    }

    private void Update()
    {
        if (!isShow)
        {
            return;
        }
        transform.position += Vector3.up * upSpeed * Time.deltaTime;
        timer += Time.deltaTime;
        if (timer >= showTime)
        {
            isShow = false;
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
        }
    }
}
