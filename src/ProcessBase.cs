using UnityEngine;

/// <summary>
/// 流程基类.
/// A process is the object built from a process prefab by ProcessController; it lives until the
/// next process replaces it.
/// </summary>
public class ProcessBase : MonoBehaviour
{
    /// <summary>
    /// Called by ProcessController right after the process object is built.
    /// </summary>
    public virtual void Initialization(MainController mainController)
    {
        Debug.Log("Process start: " + this.GetType().Name);
    }

    /// <summary>
    /// Ends this process. Subclasses call base first, then ask the process controller for the
    /// next process. Timers of this process are cancelled so they cannot fire a second change.
    /// </summary>
    protected virtual void ChangeProcess()
    {
        CancelInvoke();
        Debug.Log("Process end: " + this.GetType().Name);
    }

    protected virtual void OnDestroy()
    {
    }
}
