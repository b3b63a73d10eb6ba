/*
 * Game start step. It shows the loading UI, prepares the game cache and loads the level scene
 * additively in the background with activation held back. Update moves a displayed percentage
 * toward the real load progress one point per frame. When that reaches 100, it lets the scene
 * activate and moves on to the in-game step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStartPorcess : ProcessBase
{

    public MainController m_mainController;

    protected GameStartUIController m_gameStartUIController;
    internal GameStartUIController m_gameStartUIControllerMemory { get { return m_gameStartUIController; } }
    public override void Initialization(MainController mainController)
    {
        base.Initialization(mainController);

        m_mainController = mainController;
        IniFunc();

    }
    void IniFunc()
    {
        Debug.Log("GameStartPorcess");

        GameObject gameStartUIObj = BearMainController.s_bearMainController.XMLResourcesControllerMemory.GetIniPrefabResourceByName("GameStartUI.prefab");

        gameStartUIObj.transform.parent = this.transform;
        m_gameStartUIController = gameStartUIObj.GetComponent<GameStartUIController>();
        m_gameStartUIController.Initialization(this);

        m_gameStartUIController.LoadingSlider.value = 0;
        int guanka = GameBean.guanIndex;
        LevelStruct level = new LevelStruct();
        string str = string.Empty;
        str = str + "关卡名称" + level.levelNameCN +
                    "\n" + "消耗体力 " + level.needFTG;

        BearMainController.s_bearMainController.BearGameCacheControllerMemory.IniFunc();

        // Normal levels are named from the chapter and level indexes, so chapter 2, level 3 gives
        // Level_2_3; the two event modes below load fixed scenes instead.
        string levelName = "Level_" + GameBean.zhangIndex + "_" + GameBean.guanIndex;

        if (UIActivity.isPlayZBS)
        {
            StartCoroutine(loadScene("Level_zbs"));
            return;
        }
        if (UIActivity.isPlayLeiTaiSai)
        {
            StartCoroutine(loadScene("Level_LeiTaiSai"));
            return;
        }
        StartCoroutine(loadScene(levelName));
    }

    protected override void ChangeProcess()
    {
        base.ChangeProcess();

        m_mainController.ProcessControllerMemory.SetProcess((int)BearProcessController.BearProcessState.gameing);
    }



    internal  void EndProcess()
    {
        
    }




    protected override void OnDestroy()
    {
        
        
        base.OnDestroy();
        
        m_mainController = null;

    }



    private AsyncOperation async;
    private float _nowprocess = 0f;//当前进度

    void Update()
    {
        if (async == null) return;
        uint toProgress;
        // While scene activation is held back, load progress stops at 0.9, so that point counts as
        // fully loaded.
        if (async.progress < 0.9f)
        {
            toProgress = (uint)(async.progress * 100);
        }
        else
        {
            toProgress = (uint)100;
        }
        if (_nowprocess < toProgress)
        {
            // Moves one point per frame, so the bar takes at least 100 frames to fill even when
            // loading is faster; a progress of 0.45 gives a target of 45, which the bar climbs to
            // one frame at a time.
            _nowprocess++;
        }
        m_gameStartUIController.LoadingSlider.value = _nowprocess / 100;
        m_gameStartUIController.loadingText.text = _nowprocess + "%";
        if (_nowprocess == 100)
        {
            Debug.Log("allowSceneActivation");
            async.allowSceneActivation = true;
            ChangeProcess();
            // Cleared so the early return stops further Update work and ChangeProcess runs only
            // once.
            async = null;
        }
    }

    IEnumerator loadScene(string levelName)
    {
        async = Application.LoadLevelAdditiveAsync(levelName);
        async.allowSceneActivation = false;
        // StartCoroutine runs this method up to the yield at once, so async is already set when
        // Update next runs.
        yield return async;
    }


}
