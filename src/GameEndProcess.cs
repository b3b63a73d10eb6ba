/*
 * End-of-game step. Two seconds after Initialization it calls ChangeProcess by name through
 * Invoke, which sends the game back to the lobby step.
 */
using UnityEngine;

public class GameEndProcess : ProcessBase
{
	
	public MainController m_mainController;
		
	public override void Initialization(MainController mainController)
	{
		base.Initialization(mainController);
	
		m_mainController = mainController;

        Invoke("ChangeProcess",2f);
    }
	
	protected override void ChangeProcess ()
	{
		base.ChangeProcess ();
				
		m_mainController.ProcessControllerMemory.SetProcess((int)BearProcessController.BearProcessState.lobby);
	}
	

   
    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        m_mainController = null;

    }
}
