using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's HTTP calls. Every call is synchronous (callers run them on a thread or inside a
/// coroutine) and returns the reply body as a string.
///
/// Address: Contant.serverUrl + "/" + Contant.gameName + "/" + path, e.g.
/// http://127.0.0.1:18080/bear/user/pushLocalBean.do
/// Requests: POST, body application/x-www-form-urlencoded (UTF-8), except httpGetFile (GET with
/// a query string). Replies: JSON, except httpGetFile (the file's text).
///
/// Failure: when the server cannot be reached or answers with a non-2xx status, every call
/// returns FailReply = {"error":"connectToServer"} (LocalDataController checks the "error" key;
/// MySeverData finds no "code" and reports failure), and httpGetFile returns null.
///
/// path                     request fields                         reply the game parses
/// machine/add.do           gameUid channelUid gameVer iccid imei imsi carrier osVersion model
///                          mac ip androidid brand uid             {"code":0} (not read)
/// market/onOff.do          channelUid gameVer gameUid param       {"code":0,"object":{"isUse":"1",
///                                                                  "isShowBuyBtn":"1",
///                                                                  "onOff":"0,0,0,1,..."}}
///                          onOff: comma list, item i = MarketingController.isOn[i] (0/1);
///                          isUse/isShowBuyBtn "1"/"0" (MarketingController.Init)
/// data/version.do          channelUid gameVer gameUid version     {"code":0,"object":{"newVer":"1.0.0.1",
///                                                                  "fileVOs":[{"id":1,"name":"shopItem"}]}}
/// data/file.do (GET)       ?id=&name=                             the table text; saved as
///                                                                  <downLoadDatapath><name>.txt
/// user/pushLocalBean.do    gold level diamond mac gameUid uid channelUid tag ram
///                          (tag = the save JSON)                  {"code":0,"object":{"code":0}} keep the local
///                                                                  save, or {"code":0,"object":{"code":1,
///                                                                  "user":{"tag":"<save JSON>","ram":3}}}
/// activity/notice.do       gameUid channelUid uid                 {"code":0,"object":{"activitys":[{"status":"0",
///                                                                  "id":"7","pic":"notice^text","name":"rules"}]}}
/// activity/winner.do       gameUid uid groupId                    {"code":0,"object":{"award":[{"award":"text"}]}}
/// activity/phone.do        gameUid uid groupId phone              {"code":0}
/// activity/qb.do           gameUid channelUid uid                 {"code":0,"object":{"qbState":"-1|0|1",
///                                                                  "qbText":"day~info","mapMax":"6"}}
/// activity/qq.do           gameUid uid qq                         {"code":0}
/// rank/myTop.do            gameUid uid groupId                    {"code":0,"object":{"ranks":[{"rankMax":"1",
///                                                                  "nickname":"x","score":"10","uid":"u",
///                                                                  "feijiID":0}]}}  (uid optional)
/// rank/myTopNew.do         same                                   same
/// rank/worldTop.do         same                                   same
/// rank/worldTopNew.do      same                                   same
/// rank/newName.do          gameUid uid nickname                   {"code":0,"object":{"newName":"x"}}
/// rank/newScore.do         gameUid uid groupId nickname feijiID   {"code":0,"object":{"result":{"score":"120",
///                          score check newZbs(0/1)                 "oldRank":"5","rank":"3"}}}
/// </summary>
public static class FHttp
{
    public const string FailReply = "{\"error\":\"connectToServer\"}";

    private static HttpClient s_client;

    private static HttpClient Client
    {
        get
        {
            if (s_client == null)
            {
                s_client = new HttpClient();
                s_client.Timeout = TimeSpan.FromMilliseconds(5000);
            }
            return s_client;
        }
    }

    private static string Url(string path)
    {
        return Contant.serverUrl + "/" + Contant.gameName + "/" + path;
    }

    /// <summary>
    /// POSTs the fields (name, value, name, value...) and returns the body, or FailReply.
    /// </summary>
    private static string Post(string path, params string[] fields)
    {
        List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1] ?? string.Empty));
        }
        try
        {
            using (FormUrlEncodedContent content = new FormUrlEncodedContent(form))
            using (HttpResponseMessage response = Client.PostAsync(Url(path), content).GetAwaiter().GetResult())
            {
                if (!response.IsSuccessStatusCode)
                {
                    return FailReply;
                }
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
        catch (Exception e)
        {
            Debug.Log("FHttp " + path + " failed: " + e.Message);
            return FailReply;
        }
    }

    private static string GameUid
    {
        get { return GameSystemController.Instance != null ? GameSystemController.Instance.gameUid : string.Empty; }
    }

    private static string ChannelUid
    {
        get { return GameSystemController.Instance != null ? GameSystemController.Instance.channelUid : string.Empty; }
    }

    /// <summary>
    /// 提交机器信息 (device registration).
    /// </summary>
    public static string addMachine(string gameUid, string channelUid, string gameVer, string iccid, string imei, string imsi, string carrier, string osVersion, string model, string mac, string ip, string androidid, string brand, string uid)
    {
        return Post("machine/add.do", "gameUid", gameUid, "channelUid", channelUid, "gameVer", gameVer,
            "iccid", iccid, "imei", imei, "imsi", imsi, "carrier", carrier, "osVersion", osVersion,
            "model", model, "mac", mac, "ip", ip, "androidid", androidid, "brand", brand, "uid", uid);
    }

    /// <summary>
    /// Marketing switches; the reply goes unchanged to MarketingController.Init.
    /// </summary>
    public static string GetOnOffValue(string channelUid, string gameVer, string gameUid, string param)
    {
        return Post("market/onOff.do", "channelUid", channelUid, "gameVer", gameVer, "gameUid", gameUid, "param", param);
    }

    /// <summary>
    /// 对比版本: the list of data tables newer than version.
    /// </summary>
    public static string httpGetVersionWithPost(string channelUid, string gameVer, string gameUid, string version)
    {
        return Post("data/version.do", "channelUid", channelUid, "gameVer", gameVer, "gameUid", gameUid, "version", version);
    }

    /// <summary>
    /// Downloads one data table and stores it where MyTools.loadTxt looks first
    /// (LocalDataController.downLoadDatapath + name + ".txt"). Returns its text, or null on failure.
    /// </summary>
    public static string httpGetFile(int id, string fileName)
    {
        string text;
        try
        {
            string url = Url("data/file.do") + "?id=" + id + "&name=" + Uri.EscapeDataString(fileName ?? string.Empty);
            using (HttpResponseMessage response = Client.GetAsync(url).GetAwaiter().GetResult())
            {
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
        catch (Exception e)
        {
            Debug.Log("FHttp data/file.do failed: " + e.Message);
            return null;
        }

        string dir = null;
        if (GameDataController.s_gameDataController != null && GameDataController.s_gameDataController.localDataController != null)
        {
            dir = GameDataController.s_gameDataController.localDataController.downLoadDatapath;
        }
        if (!string.IsNullOrEmpty(dir) && !string.IsNullOrEmpty(fileName))
        {
            string name = fileName.EndsWith(".txt") ? fileName : fileName + ".txt";
            try
            {
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, name), text, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Debug.Log("FHttp could not save " + name + ": " + e.Message);
                return null;
            }
        }
        return text;
    }

    /// <summary>
    /// Sends the local save; the server answers with the save it keeps.
    /// </summary>
    public static string pushLocalBean(string gold, string level, string diamond, string mac, string gameUid, string uid, string channelUid, string tag, string ram)
    {
        return Post("user/pushLocalBean.do", "gold", gold, "level", level, "diamond", diamond, "mac", mac,
            "gameUid", gameUid, "uid", uid, "channelUid", channelUid, "tag", tag, "ram", ram);
    }

    /// <summary>获取当前公告</summary>
    public static string http_getNotice()
    {
        return Post("activity/notice.do", "gameUid", GameUid, "channelUid", ChannelUid, "uid", SDKControl.uid);
    }

    /// <summary>查询活动中奖记录</summary>
    public static string http_getWinner()
    {
        return Post("activity/winner.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId);
    }

    /// <summary>输入中奖手机号</summary>
    public static string http_getPhoneNum(string phone)
    {
        return Post("activity/phone.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId, "phone", phone);
    }

    /// <summary>获取自己的排行</summary>
    public static string http_getMyTop()
    {
        return Post("rank/myTop.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId);
    }

    /// <summary>新 获取自己的排行</summary>
    public static string http_getMyTop_NewZBS()
    {
        return Post("rank/myTopNew.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId);
    }

    /// <summary>获取世界排行列表</summary>
    public static string http_getWorldTop()
    {
        return Post("rank/worldTop.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId);
    }

    /// <summary>新 获取世界排行列表</summary>
    public static string http_getWorldTop_NewZBSTop()
    {
        return Post("rank/worldTopNew.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId);
    }

    /// <summary>修改昵称</summary>
    public static string http_getNewName(string newName)
    {
        return Post("rank/newName.do", "gameUid", GameUid, "uid", SDKControl.uid, "nickname", newName);
    }

    /// <summary>上传分数; check is UIActivity.getCheck()'s summary of the run.</summary>
    public static string http_getNewScore(string score, string check)
    {
        return Post("rank/newScore.do", "gameUid", GameUid, "uid", SDKControl.uid, "groupId", SDKControl.groupId,
            "nickname", GameBean.nickName, "feijiID", GameBean.player_selectPlayerID.ToString(),
            "score", score, "check", check, "newZbs", MySeverData.isPlay_NewZBS ? "1" : "0");
    }

    /// <summary>查询qb活动是否开启</summary>
    public static string http_getQB()
    {
        return Post("activity/qb.do", "gameUid", GameUid, "channelUid", ChannelUid, "uid", SDKControl.uid);
    }

    /// <summary>输入中奖qq号</summary>
    public static string getQQNum(string qq)
    {
        return Post("activity/qq.do", "gameUid", GameUid, "uid", SDKControl.uid, "qq", qq);
    }
}
