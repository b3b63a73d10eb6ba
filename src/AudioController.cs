/*
 * Central audio hub: it holds inspector-assigned audio sources and clips and plays them on
 * dedicated sources for background music, UI clicks and the bear, while game sounds go through
 * pooled objects. BearMainController must call Initialization, which sets the static Instance and
 * resets the settings panel and both sound flags. The settings panel's music and sound toggles
 * flip a flag, swap the icon sprite, raise a static event and enable or disable the matching
 * sources. Two pairs of flags work together: m_isMusic and m_isSound are the live state, which
 * focus loss clears, and m_playMusic and m_playSound remember the player's choice so it can be
 * restored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 声音控制器.
/// </summary>
public class AudioController : MonoBehaviour
{
    #region 公共函数

    /// <summary>
    /// 声音设置事件.
    /// </summary>
    public static event SetMusicDelegete SetMusicEvent;

    /// <summary>
    /// 声音事件.
    /// </summary>
    public static event SetSoundDelegete SetSoundEvent;

    /// <summary>
    /// 游戏主控制器.
    /// </summary>
    internal BearMainController BearMainControllerMemory { get { return this.m_bearMainController; } set { this.m_bearMainController = value; } }

    /// <summary>
    /// 监听器.
    /// </summary>
    internal AudioListener AudioListenerMemory { get { return this.m_audioListener; } set { this.m_audioListener = value; } }

    /// <summary>
    /// 是否开启音乐.
    /// </summary>
    public bool m_isMusic = true;

    /// <summary>
    /// 是否开启声音.
    /// </summary>
    public bool m_isSound = true;

    #endregion

    /// <summary>
    /// Static handle assigned in Initialization and null before it. Update and the index overload
    /// of PlayBearSound reach the controller through it rather than through this.
    /// </summary>
    public static AudioController Instance;
    #region protected protected

    /// <summary>
    /// 游戏主控制器.
    /// </summary>
    protected BearMainController m_bearMainController;

    /// <summary>
    /// 监听器.
    /// </summary>
    protected AudioListener m_audioListener;
   

    //背景音乐
    public AudioSource m_backGroundAudioSource;

    //UI声音
    public AudioSource m_uiAudioSource;

    //熊的声音
    public AudioSource m_bearAudioSource;

    //音乐
    public AudioSource m_gameSoundSource;

    //背景音乐
    public AudioClip m_bg_fengmian;

    //背景音乐
    public AudioClip m_bg_menuClip;

    //背景音乐
    public AudioClip m_bg_caoyuanClip;

    //背景音乐
    public AudioClip m_bg_shamoClip;

    //背景音乐
    public AudioClip m_bg_bingshanClip;

    //背景音乐
    public AudioClip m_bg_yulinClip;

    //背景音乐
    public AudioClip m_bg_boosClip;

    //UI音效
    public AudioClip m_ui_clickClip;

    //UI音效    
    public AudioClip m_ui_sleepClip;

    //UI音效
    public AudioClip m_ui_runClip;

    //UI音效
    public AudioClip m_ui_cancelClip;

    //UI音效
    public AudioClip m_ui_lvUpClip;

    //UI音效
    public AudioClip m_UI_rewardClip;

    //UI音效
    public AudioClip m_ui_bear1Clip;

    //UI音效
    public AudioClip m_ui_bear2Clip;

    //UI音效
    public AudioClip m_ui_bear3Clip;

    //UI音效
    public AudioClip m_ui_bear4Clip;

    //UI音效
    public AudioClip m_ui_bear5Clip;

    //UI音效
    public AudioClip m_ui_pet1Clip;

    //UI音效
    public AudioClip m_ui_pet2Clip;

    //UI音效
    public AudioClip m_ui_pet3Clip;

    //UI音效
    public AudioClip m_ui_pet4Clip;

    //UI音效
    public AudioClip m_ui_pet5Clip;

    //UI音效
    public AudioClip m_ui_startGameClip;

    //UI音效
    public AudioClip m_ui_selectMapClip;

    //UI音效
    public AudioClip m_ui_gameWinClip;

    //UI音效
    public AudioClip m_ui_gameLoseClip;

    //UI音效
    public AudioClip m_ui_starHitClip;

    //人物
    public AudioClip m_bear_hurtClip;

    //人物
    public AudioClip m_bear_reBirthClip;

    public AudioClip m_get_goldClip;

    public AudioClip m_get_gemClip;

    public AudioClip UI_openboxClip;

    public AudioClip JG_tanchuangClip;

    public AudioClip get_goleClip;

    public AudioClip get_itemClip;

    public AudioClip m_enemyHurt;

    public AudioClip m_get_starsClip;

    public AudioClip m_item_damage1Clip;

    public AudioClip m_item_damage2Clip;

    public AudioClip m_item_damage3Clip;

    public AudioClip m_item_damage4Clip;

    public AudioClip m_item_invincibleClip;

    public AudioClip m_item_bloodClip;

    public AudioClip m_item_cdingClip;

    public AudioClip m_bear1_attack1Clip;

    public AudioClip m_bear1_attack2Clip;

    public AudioClip m_bear1_attack3Clip;

    public AudioClip m_bear2_attack1Clip;

    public AudioClip m_bear2_attack2Clip;

    public AudioClip m_bear3_attack1Clip;

    public AudioClip m_bear3_attack2Clip;

    public AudioClip m_bear3_attack3Clip;

    public AudioClip m_bear4_attack1Clip;

    public AudioClip m_bear4_attack2Clip;

    public AudioClip m_bear4_attack3Clip;

    public AudioClip m_bear4_attack4Clip;

    public AudioClip m_bear5_attack1Clip;

    public AudioClip m_bear4_fly1Clip;

    public AudioClip m_bear4_fly2Clip;

    public AudioClip m_bear4_fly3Clip;

    public AudioClip m_bear4_fly4Clip;

    public AudioClip m_open_poker;

    public AudioClip m_kill_jar;

    public AudioClip m_kill_grassClip;

    public AudioClip m_kill_barrelClip;

    public AudioClip m_skill_pet1Clip;

    public AudioClip m_skill_pet2Clip;

    public AudioClip m_skill_pet3Clip;

    public AudioClip m_skill_pet4Clip;

    public AudioClip m_skill_pet5Clip;

    public AudioClip m_jg_huasuoClip;

    public AudioClip Enemy_flyClip;

    private AudioClip m_characterJumpClip;

    private AudioClip m_characterRunClip;

    private AudioClip m_characterAttackClip;

    private AudioClip m_uiTouchClip;

    private AudioClip m_changeClip;

    private AudioClip m_uiClickClip;

    private AudioClip m_menuClip;

    private AudioClip m_attack1Clip;

    private AudioClip m_attack2Clip;

    private AudioClip m_attack3Clip;

    private AudioClip m_bear_jumpClip;

    private AudioClip m_bear_moveClip;

    private AudioClip m_bounceClip;

    private AudioClip m_thornUpClip;

    private AudioClip m_dsGrassClip;

    private AudioClip m_dscaskClip;

    private AudioClip m_getGemClip;

    private AudioClip m_enemyAtkClip;

    private AudioClip m_enemyUnderAtkClip;

    private AudioClip m_bearUnderAtkClip;

    private AudioClip m_lvup;

    /// <summary>
    /// BG is the overlay behind SettingPanel. Both are hidden in InitSound and shown or hidden
    /// together by the open and close methods.
    /// </summary>
    public Image BG;

    public Image SettingPanel;

    /// <summary>
    /// 音乐图片.
    /// </summary>
    public Image m_musicImage;

    /// <summary>
    /// 声音图片.
    /// </summary>
    public Image m_soundImage;

    /// <summary>
    /// Shared by the music icon and the sound icon: m_soundOpen marks a setting as on and
    /// m_soundClose marks it as off.
    /// </summary>
    public Sprite m_soundOpen;

    public Sprite m_soundClose;

    /// <summary>
    /// 播放音乐.
    /// </summary>
    private bool m_playMusic;

    /// <summary>
    /// 播放声音.
    /// </summary>
    private bool m_playSound;

    /// <summary>
    /// 音源对象.
    /// </summary>
    private GameObject audioSource;

    /// <summary>
    /// 音源.
    /// </summary>
    private AudioSource source;

    /// <summary>
    /// 音源组件.
    /// </summary>
    private AudioClipItem clipItem;
    #endregion

    #region 公共函数

    /// <summary>
    /// 主控制器.
    /// </summary>
    /// <param name="bearMainController"></param>
    internal void Initialization(BearMainController bearMainController)
    {
        Instance = this;
        this.BearMainControllerMemory = bearMainController;
        // InitSound forces both settings on whatever their serialized values are, so every start
        // begins with music and sound enabled and the open icons shown.
        this.InitSound();
    }

    void Update()
    {
        // GetKeyDown is only true on the frame the top-row 4 key goes down, so each press plays
        // the star-hit clip once on the UI source.
        if (Input.GetKeyDown(KeyCode.Alpha4))
		{
            Instance.PlayUiClickSound(Instance.m_ui_starHitClip);
        }
    }

    /// <summary>
    /// 初始化声音.
    /// </summary>
    void InitSound()
    {
        // The settings overlay and panel start hidden; only OpenSettingPanel shows them.
        this.BG.gameObject.SetActive(false);
        this.SettingPanel.gameObject.SetActive(false);

        // The live flags and the remembered choices are all set to true, so the else branches
        // below never run here; they mirror the toggle logic in SetMusic and SetSound.
        this.m_isMusic = true;
        this.m_isSound = true;
        this.m_playMusic = true;
        this.m_playSound = true;
        if(this.m_isMusic)
        {
            this.m_musicImage.sprite = this.m_soundOpen;
        }
        else
        {
            this.m_musicImage.sprite = this.m_soundClose;
        }
        if(this.m_isSound)
        {
            this.m_soundImage.sprite = this.m_soundOpen;
        }
        else
        {
            this.m_soundImage.sprite = this.m_soundClose;
        }
    }

    /// <summary>
    /// 开启设置界面.
    /// </summary>
    public void OpenSettingPanel()
    {
        this.PlayUiClickSound(this.m_ui_clickClip);
        this.BG.gameObject.SetActive(true);
        this.SettingPanel.gameObject.SetActive(true);
        // Scale is reset to zero before the tween so the panel always grows from nothing, going
        // from 0 to 1 over 0.5 seconds with a bouncing finish.
        this.SettingPanel.rectTransform.localScale = Vector3.zero;
        this.SettingPanel.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    /// <summary>
    /// 关闭设置界面.
    /// </summary>
    public void CloseSettingPanel()
    {
        this.PlayUiClickSound(this.m_ui_clickClip);
        // The panel is only deactivated in CloseSettingPanel1 after the 0.3 second shrink
        // completes. Deactivating it here would hide it before the animation could be seen.
        this.SettingPanel.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(this.CloseSettingPanel1);

    }

    private void CloseSettingPanel1()
    {
        this.BG.gameObject.SetActive(false);
        this.SettingPanel.gameObject.SetActive(false);

    }

    /// <summary>
    /// 设置音乐.
    /// </summary>
    public void SetMusic()
    {
        PlayUiClickSound(m_ui_clickClip);
        // Worked case with music on: m_isMusic becomes false and is copied into m_playMusic so
        // that regaining focus keeps it off. The icon switches to m_soundClose, SetMusicEvent
        // subscribers receive false and the background source is disabled.
        this.m_isMusic = !this.m_isMusic;
        this.m_playMusic = this.m_isMusic;
        if(this.m_isMusic)
        {
            this.m_musicImage.sprite = this.m_soundOpen;
        }
        else
        {
            this.m_musicImage.sprite = this.m_soundClose;
        }

        // Raising an event with no subscribers would throw a NullReferenceException, so the call
        // is guarded.
        if(SetMusicEvent != null)
        {
            SetMusicEvent(this.m_isMusic);
        }

        this.SetAudioSourceState(this.m_isMusic);
    }

    /// <summary>
    /// 设置声音.
    /// </summary>
    public void SetSound()
    {
        // Same toggle as SetMusic, applied to effects; it plays no click sound, and the new state
        // goes to SetSoundEvent subscribers and to SetSoundAudioourceState.
        this.m_isSound = !this.m_isSound;
        this.m_playSound = this.m_isSound;
        if(this.m_isSound)
        {
            this.m_soundImage.sprite = this.m_soundOpen;
        }
        else
        {
            this.m_soundImage.sprite = this.m_soundClose;
        }

        if(SetSoundEvent != null)
        {
            SetSoundEvent(this.m_isSound);
        }

        this.SetSoundAudioourceState(this.m_isSound);
    }

    /// <summary>
    /// 设置音效播放状态.
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetAudioSourceState(bool isOpen)
    {
        // Only the background source is switched here; effect sources are handled by
        // SetSoundAudioourceState.
        this.m_backGroundAudioSource.enabled = isOpen;
    }

    /// <summary>
    /// 设置声音音效播放状态.
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetSoundAudioourceState(bool isOpen)
    {
        // Switching the UI and bear sources on or off is what silences PlayUiClickSound, because
        // that method does not check m_isSound itself.
        this.m_uiAudioSource.enabled = isOpen;
        this.m_bearAudioSource.enabled = isOpen;
        this.m_uiAudioSource.enabled = isOpen;
    }

    /// <summary>
    /// 播放背景音乐.
    /// </summary>
    /// <param name="_clip"></param>
    /// <param name="isLoop"></param>
    public void PlayBackSound(AudioClip _clip, bool isLoop)
    {
        // Replaces whatever clip the background source held and restarts playback from the
        // beginning.
        this.m_backGroundAudioSource.clip = _clip;
        this.m_backGroundAudioSource.loop = isLoop;
        this.m_backGroundAudioSource.Play();
    }

    /// <summary>
    /// 播放声音.
    /// </summary>
    /// <param name="clipTemp"></param>
    public void PlayUiClickSound(AudioClip clipTemp)
    {
        // Every UI clip shares this one source, so a new call cuts off a clip that is still
        // playing. Loop is forced off so each clip plays once.
        this.m_uiAudioSource.clip = clipTemp;
        this.m_uiAudioSource.loop = false;
        this.m_uiAudioSource.Play();
    }

    public void PlayGameSound(AudioClip clipTemp)
    {
        // Game sounds use an object spawned by name from the main controller singleton's pool
        // instead of the shared sources. The fields audioSource and clipItem keep only the most
        // recent one.
        this.audioSource = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("AudioSource");
        this.clipItem = (AudioClipItem)this.audioSource.GetComponent(typeof(AudioClipItem));
        this.clipItem.Init(clipTemp, false);
    }

    /// <summary>
    /// 播放声音.
    /// </summary>
    /// <param name="_clip"></param>
    /// <param name="isLoop"></param>
    public void PlayBearSound(AudioClip _clip, bool isLoop = false)
    {
        // Returns early while sound is off, which includes any time after focus loss, because
        // OnApplicationFocus clears m_isSound.
        if (!this.m_isSound)
        {
            return;
        }
        // Setting a new clip on the shared bear source stops the previous bear clip. A looping
        // clip keeps playing until StopBearSound is called.
        this.m_bearAudioSource.clip = _clip;
        this.m_bearAudioSource.loop = isLoop;
        this.m_bearAudioSource.Play();
    }

    public void StopBearSound()
    {
        this.m_bearAudioSource.Stop();
    }

    /// <summary>
    /// 设置背景音乐是否开启.
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetBackGroundSoundEnable(bool isOpen)
    {
        this.m_backGroundAudioSource.enabled = isOpen;
        // Loop is forced on whenever this is called, whatever value PlayBackSound last set.
        this.m_backGroundAudioSource.loop = true;
    }

    /// <summary>
    /// 设置背景音乐音量.
    /// </summary>
    /// <param name="volume"></param>
    public void SetBackGroundSoundVolume(float volume)
    {
        // Assigns the menu music only when no clip is set, without calling Play, so the new clip
        // only sounds when Play is called.
        if (this.m_backGroundAudioSource.clip == null)
        {
            this.m_backGroundAudioSource.clip = this.m_bg_menuClip;
        }
        // Unity keeps AudioSource volume within the 0 to 1 range.
        this.m_backGroundAudioSource.volume = volume;
    }

    /// <summary>
    /// 播放ui触摸声音.
    /// </summary>
    /// <param name="isPlay"></param>
    public void PlayUITouchSound(bool isPlay)
    {

    }

    /// <summary>
    /// 播放ui切换音效.
    /// </summary>
    /// <param name="isPlay"></param>
    public void PlayUIChangeSound(bool isPlay)
    {

    }

    /// <summary>
    /// 播放UI触摸声音.
    /// </summary>
    public void PlayUITouchSound()
    {

    }

    public void OnApplicationFocus(bool focus)
    {
        // Losing focus clears both live flags. Regaining focus restores each flag only if the
        // remembered choice is on, so a setting the player turned off stays off. Source enabled
        // states and icons are not changed here.
        if (focus)
        {
            if (this.m_playMusic)
            {
                this.m_isMusic = true;
            }
            if (this.m_playSound)
            {
                this.m_isSound = true;
            }
        }
        else
        {
            this.m_isSound = false;
            this.m_isMusic = false;
        }
    }
    #endregion

    #region 委托
    /// <summary>
    /// Handlers receive the new on or off state after the toggle has been applied.
    /// </summary>
    public delegate void SetMusicDelegete(bool isOpen);
    public delegate void SetSoundDelegete(bool isOpen);
    #endregion

    public void PlayBearSound(int index)
    {
        // Indexes 0 to 4 select bear clips 1 to 5 (for example, 2 plays m_ui_bear3Clip), and any
        // other value plays nothing. The calls go through the clip overload, so m_isSound still
        // applies.
        switch (index)
        {
            case 0:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear1Clip, false);
                break;
            case 1:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear2Clip, false);
                break;
            case 2:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear3Clip, false);
                break;
            case 3:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear4Clip, false);
                break;
            case 4:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear5Clip, false);
                break;
            default:
                break;
        }
    }
}
