/*
 * Static helpers shared by gameplay code. They load line-split text tables, preferring a
 * downloaded file over a bundled Resources asset and XOR-decoding either one when the main
 * controller's isConfusion flag is on. Others convert between timestamps, clock strings and
 * seconds, roll random values, and test points against boxes. The rest set layers down a hierarchy
 * and do pet skill percentage math from the selected pet and level in GameBean and GameData. No
 * shared state is kept apart from Instance.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyTools : MonoBehaviour
{
    /// <summary>
    /// Set by the constructor, so it points at the most recently created MyTools.
    /// </summary>
    public static MyTools Instance;

    /// <summary>
    /// 标签名 (same tags as TagLayerManager), used as tagType.X.ToString()
    /// </summary>
    public enum tagType
    {
        Player,
        Enemy,
        Map,
        Box1,
        Box2,
    }

    public MyTools()
    {
        Instance = this;
    }

    /// <summary>
    /// Writes the same string into the Text of each direct child of trans; grandchildren are not
    /// visited, and every child is expected to carry a Text.
    /// </summary>
    public static void setFontText(Transform trans, string str)
    {
        foreach (Transform child in trans)
        {
            child.GetComponent<Text>().text = str;
        }
    }

    /// <summary>
    /// Returns the table named txtName as lines: a .txt in the local download folder wins,
    /// otherwise the TextAsset at GameData.path + txtName is loaded from Resources.
    /// </summary>
    public static string[] loadTxt(string txtName)
    {

        string[] output = null;
        TextAsset txt = null;
        string txtPath = GameData.path + txtName;

        if (File.Exists(GameDataController.s_gameDataController.localDataController.downLoadDatapath + txtName + ".txt"))
        {
            FileStream fs = new FileStream(GameDataController.s_gameDataController.localDataController.downLoadDatapath + "/" + txtName + ".txt", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.Default);
            string s = sr.ReadToEnd();

            if (BearMainController.s_bearMainController.isConfusion)
            {
                // Decoding must come before Trim and Split, because the line breaks are themselves
                // XOR-encoded in the stored text.
                s = encrypt(s, "bear");
            }

            output = s.Trim().Split('\n');
            sr.Close();
            fs.Close();
        }
        else
        {
            // Resources.Load takes a path relative to a Resources folder without extension; if
            // nothing is there, txt is null and reading txt.text throws.
            txt = (TextAsset)Resources.Load(txtPath, typeof(TextAsset));

            string s = txt.text.Trim();
            if (BearMainController.s_bearMainController.isConfusion)
            {
                s = encrypt(s, "bear");
            }
            output = s.Trim().Split('\n'); //去除 字符串的空格 用\n 分割开 返回一个list
        }
        return output;
    }

    IEnumerator loadFileConfig(string txtname)
    {
        WWW www = new WWW(txtname);
        yield return www;
        if (www.isDone)
        {

        }
    }

    /// <summary>
    /// XORs each character with the next key character, wrapping the key, so the same call both
    /// encodes and decodes; with key "bear", characters 0 to 3 use b, e, a, r and character 4
    /// starts over at b. Null content returns null.
    /// </summary>
    private static string encrypt(string content, string key)
    {
        if (content == null) return null;
        char[] c1 = content.ToCharArray();
        char[] c2 = key.ToCharArray();

        StringBuilder builder = new StringBuilder();
        for (int i = 0, j = 0; i < c1.Length; i++)
        {
            builder.Append((char)(c1[i] ^ c2[j])); //c1[i] ^ c2[j] ,字符串 异或
            j = j < c2.Length - 1 ? j + 1 : 0;
        }
        return builder.ToString();
    }
    public static void setCamTarget(BearCameraController cam, Transform target, OrganBase organ)
    {
        cam.target = target;
        cam.lookOrganTargetAction(organ);
    }

    //碰撞判断
    public static bool collisions(Vector3 aPoint, Vector3 aBox, Vector3 bPoint)
    {
        bool r = false;
        // Inclusive point-in-box test with aBox as full size centred on aPoint: for aPoint (0,0,0)
        // and aBox (2,4,2), x and z must lie in -1..1 and y in -2..2.
        if (
            bPoint.x >= aPoint.x - aBox.x / 2 &&
            bPoint.x <= aPoint.x + aBox.x / 2 &&
            bPoint.y >= aPoint.y - aBox.y / 2 &&
            bPoint.y <= aPoint.y + aBox.y / 2 &&
            bPoint.z >= aPoint.z - aBox.z / 2 &&
            bPoint.z <= aPoint.z + aBox.z / 2
        )
        {

            r = true;
        }
        return r;
    }

    //碰撞判断
    public static bool collisionsX(Vector3 aPoint, Vector3 aBox, Vector3 bPoint)
    {
        bool r = false;
        // Same inclusive test on the x axis only; y and z are ignored.
        if (
                bPoint.x >= aPoint.x - aBox.x / 2 &&
                    bPoint.x <= aPoint.x + aBox.x / 2
        )
        {
            r = true;
        }
        return r;
    }

    /// <summary>
    /// Probability 概率 , 返回0，1 的判断值
    /// </summary>
    /// <param name="probability"></param>
    /// <returns></returns>
    public static bool isBingo(int probability)
    {
        // Range(0, 101) on ints gives 0..100, 101 values; probability 50 succeeds on 0..49, 50 of
        // 101 outcomes, 0 never succeeds and 101 always does.
        int p = UnityEngine.Random.Range(0, 101);
        if (p < probability)
        {
            return true;
        }
        return false;
    }

    /// <summary> 
    /// 时间戳转为C#格式时间 
    /// </summary> 
    /// <param name=”timeStamp”></param> 
    /// <returns></returns> 
    public static string StampToDateTime(string timeStamp)
    {
        // Treats timeStamp as milliseconds from the epoch in local time, 10000 ticks each: "1500"
        // gives the epoch plus 1.5 seconds; long.Parse throws on non-numeric text.
        System.DateTime dateTimeStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp) * 10000 + dateTimeStart.Ticks;
        Debug.Log(lTime);
        System.DateTime time = new System.DateTime(lTime);
        string t = time.ToString("yyyy-M-d HH:mm:ss");
        return t;
    }

    /// <summary> 
    /// DateTime时间格式转换为Unix时间戳格式 
    /// </summary> 
    /// <param name=”time”></param> 
    /// <returns></returns> 
    public static int DateTimeToStamp(System.DateTime time)
    {
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (int)(time - startTime).TotalSeconds;
    }

    /// <summary>
    /// 把字符串形式的时间(00:00:00）转换为秒数
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int ConvertTimeToSecond(string time)
    {
        // "01:02:03" becomes a TimeSpan of 37230000000 ticks, divided by 10,000,000 per second to
        // 3723; a string without exactly three parts, or a part int.Parse rejects, returns -1.
        string[] ss = time.Split(':');
        if (ss.Length != 3)
        {
            return -1;
        }
        try
        {
            System.TimeSpan ts2;
            ts2 = new System.TimeSpan(int.Parse(ss[0]), int.Parse(ss[1]), int.Parse(ss[2]));
            return (int)(ts2.Ticks / 10000000);
        }
        catch
        {
            return -1;
        }
    }
    /// <summary>
    ///  将时间秒数转为指定格式的的String。用于Timer等进度条用途。
    /// </summary>
    /// <param name="seconds">多少秒</param>
    /// <returns></returns>
    public static string ConvertSecondToTime(int seconds)
    {
        // Only mm:ss is printed: 3725 gives h 1, m (3725 - 3600) / 60 = 2, s 125 % 60 = 5, so
        // "02:05" with the hour left out.
        int h = (seconds / 3600);
        int m = (seconds - h * 3600) / 60;
        int s = ((seconds - h * 3600)) % 60;
        string t = m.ToString().PadLeft(2, '0') + ":" + s.ToString().PadLeft(2, '0');
        return t;
    }
    /// <summary>
    /// 随机不重复的序列函数
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <param name="randomCount"></param>
    /// <returns></returns>
    public static List<int> GetRandomSequence1(int min, int max, int randomCount)//下限，上限，随机数数量
    {
        //使用List来保存已有的随机值  因为不清楚要获取多少个，所以选列表
        List<int> listRandom = new List<int>();
        int randomNumber = 0;
        while (randomCount > 0)
        {
            // Draws from min up to but not including max and retries duplicates, so randomCount
            // must not exceed max - min or the loop cannot finish; values come back in draw order.
            randomNumber = UnityEngine.Random.Range(min, max);
            //如果能获取到这个key就继续循环，否则就+1，
            if (listRandom.Contains(randomNumber))
            {
                continue;
            }
            else
            {
                listRandom.Add(randomNumber);
                randomCount--;
            }
        }
        return listRandom;
    }
    //判断对像是否在正面
    public static bool isFront(GameObject my, GameObject other, int dir)
    {
        //判断左右 左边true 右 false
        int num = my.transform.position.x < other.transform.position.x ? -1 : 1;
        // num is -1 when my is left of other, else 1 (equal x counts as right); the result is true
        // only when dir points from my toward other, 1 rightward or -1 leftward.
        if (num == -1)
        {
            //跟随玩家
            if (dir == 1)
            {
                return true;
            }
            return false;
        }
        else
        {
            //跟随玩家
            if (dir == -1)
            {
                return true;
            }
            return false;

        }

    }

    public static void SetPlayerLayerMask(int layer)
    {
        // GetComponentsInChildren also returns the root's own Transform and skips inactive
        // children, so the root and each active descendant get the layer.
        foreach (Transform child in GameingController.Instance.PlayerControllerMemory.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = layer;
        }
    }

    public static void SetPetLayerMask(int layer)
    {
        // Same recursive layer assignment as SetPlayerLayerMask, on the pet controller's
        // hierarchy.
        foreach (Transform child in GameingController.Instance.PenguinControllerMemory.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = layer;
        }
    }

    public static void SetObjectLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform child in obj.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = layer;
        }
    }

    public static int getCurNewGuanIndex()
    {
        // Returns the highest guan index from 11 down to 1 in the current zhang whose state is 0
        // or more; entry 0 is never checked and is the fallback.
        for (int i = 11; i > 0; i--)
        {
            if (GameBean.beanZhang[GameBean.zhangIndex].guan[i].state >= 0)
            {
                return i;
            }
        }
        return 0;
    }


    /// <summary>
    ///宠物技能一 普通技效果 减少CD
    /// </summary>
    public static float Pet1SkillLessenCd(float curCdTime, float percent)
    {

        // 10 seconds with percent 20 gives 10 * 0.8 = 8.
        return curCdTime * (1 - percent / 100);
    }

    /// <summary>
    /// 宠物技能三 普通技效果 增加灼烧时长
    /// </summary>
    public static float Pet3SkillAddDuartion(float cur, float percent)
    {
        // 10 with percent 20 gives 10 * 1.2 = 12.
        return cur * (1 + percent / 100);
    }

    /// <summary>
    /// 宠物被动技能参数 子弹伤害 CD时间 灼烧效果 
    /// </summary>
    /// <param name="cur"></param>
    /// <returns></returns>
    public static float PetPassiveSkillsValus(float cur)
    {
        float effectValue = 0;
        float skil2Value = 0;
        // Applies skillValues[1] of the selected pet at its level as a percentage, lowering cur
        // for pets 0 and 3 and raising it for 1 and 2: value 20 and cur 10 give 8 and 12. Any
        // other pet ID returns 0, not cur.
        switch (GameBean.player_selectPetID)
        {
            case 0:
                skil2Value = GameData.DATA_PetBase[0].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues[1];
                effectValue = cur * (1 - skil2Value / 100);
                break;
            case 1:
                skil2Value = GameData.DATA_PetBase[1].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues[1];
                effectValue = cur * (1 + skil2Value / 100);
                break;
            case 2:
                skil2Value = GameData.DATA_PetBase[2].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues[1];
                effectValue = cur * (1 + skil2Value / 100);
                break;
            case 3:
                skil2Value = GameData.DATA_PetBase[3].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues[1];
                effectValue = cur * (1 - skil2Value / 100);
                break;
        }
        return effectValue;
    }
}
