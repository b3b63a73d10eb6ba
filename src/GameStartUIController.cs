/*
 * Holds the GameStartPorcess passed to Initialization. EndCurrentPorcess ends that process, so
 * Initialization must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartUIController : MonoBehaviour {

	protected GameStartPorcess m_gameStartProcess;

	internal GameStartPorcess m_gameStartProcessMemory { get { return m_gameStartProcess; } }


	public Slider LoadingSlider;
	public Text loadingText;
	internal void Initialization(GameStartPorcess gameStartPorcess)
	{
		m_gameStartProcess = gameStartPorcess;
	}


	void Update()
	{
	}

	public void EndCurrentPorcess()
	{
		m_gameStartProcessMemory.EndProcess();
	}

}
