/*
 * Holds the boot screen's loading widgets and hands control back to the boot process it is given.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;



public class BootUIController : UnityEngine.MonoBehaviour
{
    public SkeletonAnimation anim;
    public static BootUIController Instance;
    public UnityEngine.UI.Slider m_loadSlider;
    int timer = 0;
    public Text LoadText;

    internal BootPorcess m_bootProcess { get; set; }

    /// <summary>
    /// Must run before EndCurProcess, which forwards to the stored process; it also publishes this
    /// object as the static Instance.
    /// </summary>
    public void Initialization(BootPorcess bootProcess)
    {
        Instance = this;
        m_bootProcess = bootProcess;
        timer = 0;
        IniUI();
    }


    /// <summary>
    /// 初始化UI
    /// </summary>
    public void IniUI()
    {

    }

    void Update()
    {

    }


    public void EndCurProcess()
    {
        m_bootProcess.EndCurProcess();
    }

}
