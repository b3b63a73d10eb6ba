/*
 * Stores the LoginProcess given to Initialization and at once calls Login, which plays the UI
 * touch sound and ends that process, so no user input is awaited.
 */
using UnityEngine;

public class LoginUIController : MonoBehaviour {

    protected LoginProcess m_loginProcess;
    internal LoginProcess m_loginProcessMemory { get { return m_loginProcess; } }

    internal void Initialization(LoginProcess loginProcess)
    {
        m_loginProcess = loginProcess;
        IniUI();
    }

    private void IniUI()
    {
		Login ();
    }

    private void EndCurrentProcess()
    {
        m_loginProcessMemory.EndProcss();
    }

    public void Login()
    {
		BearMainController.s_bearMainController.AudioControllerMemory.PlayUITouchSound();
        EndCurrentProcess();
    }
}
