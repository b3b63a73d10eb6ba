/*
 * Checks and deducts the player's FTG, which is held in the player struct of the
 * PlayerInfoStructController reached through BearMainController.
 */
using UnityEngine;

public class PlayerFTGInfoController
{
    internal MainController m_mainController;

    public PlayerFTGInfoController()
    { }
    public void Initlization(MainController mainController)
    {
        m_mainController = mainController;
    }
    /// <summary>
    /// True when the current FTG is at least needFtg; for example, 20 against 20 gives true.
    /// </summary>
    public bool getFtgIsEnough(int needFtg)
    {
        PlayerInfoStructController.PlayerInfoStruct temp =
               BearMainController.s_bearMainController.PlayerInfoControllerMemory.PlayerInfoStructControllerMemory.PlayerInfoStructMemory;
        return temp.userPlayerFTGStruct.userFTG >= needFtg;
    }
    /// <summary>
    /// Reads the FTG struct, subtracts, and writes it back to m_playerInfoStruct. It returns true
    /// without checking the balance, so callers check getFtgIsEnough first.
    /// </summary>
    public bool minusFTG(int needFTG)
    {
        PlayerInfoStructController.UserPlayerFTGStruct data = 
        BearMainController.s_bearMainController.PlayerInfoControllerMemory.PlayerInfoStructControllerMemory.PlayerInfoStructMemory.userPlayerFTGStruct;
        data.userFTG -= needFTG;
        BearMainController.s_bearMainController.PlayerInfoControllerMemory.PlayerInfoStructControllerMemory.m_playerInfoStruct.userPlayerFTGStruct = data;                                                            
        return true;
    }

}
