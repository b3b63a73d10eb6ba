using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 伤害数字. The pooled "underAttackFont": shows showString (for example "-12") above whoever was
/// hit, rises for showTime seconds and goes back to the pool.
/// </summary>
public class UnderAttackFont : MonoBehaviour
{
    public Text m_text;

    /// <summary>
    /// Set by the caller before IniFunc.
    /// </summary>
    public string showString;

    public float showTime = 0.8f;

    public float upSpeed = 3f;

    private float timer;

    private bool isShow = false;

    public void IniFunc()
    {
        m_text.text = showString;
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
