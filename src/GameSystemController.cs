/*
 * Collects device information and sets the local save path for each platform. On Android,
 * Initlization also reports the device details through FHttp.addMachine, and getCs fetches a
 * switch value for the channel and passes it to MarketingController. The constructor copies the
 * game, channel and version IDs from BearMainController, so that instance must exist before this
 * component is created.
 */
using UnityEngine;

/// <summary> 逻辑控制总管理器</summary>
public class GameSystemController : MonoBehaviour
{
    public static GameSystemController Instance;
    internal MainController m_mainController;

	public string localBeanPath=string.Empty;

    public string model;
	public string mac;
	public string ip;
	public string androidid;
	public string brand;
	public string uid;
	public string gameUid="will";
	public string channelUid="00000010";
	public string gameVer="1.0";
	public string iccid="0000000";
	public string imei="0000000";
	public string imsi="0000000";
	public string carrier="0000000";
	public string osVersion="0000000";
   
    public int HttpTimeOut=5000;
   
    public GameSystemController()
	{
		gameUid=BearMainController.s_bearMainController.gameUid;
		channelUid=BearMainController.s_bearMainController.channelUid;
		gameVer = BearMainController.s_bearMainController.gameVer;
	}

    public void Initlization(MainController mainController)
    {
        m_mainController = mainController;
		Instance = this;
		Init ();

		if(Application.platform == RuntimePlatform.Android)
		{
			// 提交机器信息
			string addMachineResult = FHttp.addMachine(gameUid, channelUid, gameVer, iccid, imei, imsi, carrier, osVersion, model, mac, ip, androidid, brand, uid);
        }
    }

    void Start()
    {
      

    }
    /// <summary>
    /// On platforms other than Android and iOS, localBeanPath stays empty and uid is not set here.
    /// </summary>
    private void Init()
    {
		model = SystemInfo.deviceModel;
		mac = SystemInfo.deviceUniqueIdentifier;
		ip = SystemInfo.deviceUniqueIdentifier;
		androidid = SystemInfo.graphicsDeviceID.ToString();
		brand = SystemInfo.deviceName;
		if(Application.platform == RuntimePlatform.Android)
		{
			localBeanPath = "jar:file://"+Application.dataPath+"!/assets/";
            localBeanPath = Application.persistentDataPath;
            uid = SystemInfo.deviceUniqueIdentifier;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			localBeanPath = Application.persistentDataPath;
			uid = SystemInfo.deviceUniqueIdentifier;
		}
    }

    /// <summary>
    /// Passes whatever FHttp.GetOnOffValue returns straight to MarketingController.Init. The
    /// channel ID is read through the static Instance, so Initlization must have run first.
    /// </summary>
    public void getCs()
	{
		string result=string.Empty;
		result = FHttp.GetOnOffValue(Instance.channelUid, gameVer, gameUid, string.Empty);
		MarketingController.Instance.Init(result);//处理市场服务数据
    }
}
