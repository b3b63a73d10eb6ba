/*
 * Maps a byte-sized game step (boot, login, lobby, game start, in game) to the prefab that runs
 * it. SetProcess stores the new step before passing it to the base controller, and ChangeProcess
 * reads the stored step back through ProcessStateMemory to pick the prefab name.
 */
using UnityEngine;

public class BearProcessController : ProcessController
{
	
	public enum BearProcessState : byte
    {
        boot = 1,
        login = 2,
        lobby = 3,
        gameStart = 4,
        gameing = 5,
    };
	
	/// <summary>
	/// Starts at boot, so ProcessStateMemory is valid even before Initialization runs.
	/// </summary>
	protected byte m_bearProcessState = (byte)BearProcessState.boot;

    public override byte ProcessStateMemory
    {
        get { return m_bearProcessState; }
    }

    internal override void Initialization(MainController mainController)
    {
        m_bearProcessState = (byte)BearProcessState.boot;
        base.Initialization(mainController);
    }


    internal override void SetProcess(byte state)
    {
        // Stored first, so ProcessStateMemory already returns the new step while the base method
        // runs.
        m_bearProcessState = state;
        base.SetProcess(m_bearProcessState);
    }

    internal override void ChangeProcess()
    {
        switch (ProcessStateMemory)
        {
            case (byte)BearProcessState.boot:
                CreateProcessByProcessPrefabName("BootProcess.prefab");
                break;
            case (byte)BearProcessState.login:
                CreateProcessByProcessPrefabName("LoginProcess.prefab");
                break;
            case (byte)BearProcessState.lobby:
                CreateProcessByProcessPrefabName("LobbyProcess.prefab");
                break;
            case (byte)BearProcessState.gameStart:
                CreateProcessByProcessPrefabName("GameStartProcess.prefab");
                break;
            case (byte)BearProcessState.gameing:
                CreateProcessByProcessPrefabName("GameingProcess.prefab");
                break;
            // Byte values outside 1 to 5 create no process.
            default:
                break;
        }
    }

    internal override void CreateProcessByProcessPrefabName(string processName)
    {
        base.CreateProcessByProcessPrefabName(processName);
    }
}
