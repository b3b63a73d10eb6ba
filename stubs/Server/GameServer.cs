// Stand-in for the game's server (not rebuilt here): a small HTTP server on 127.0.0.1 answering every
// call the game's FHttp makes, with the reply shapes the game parses (see src/FHttp.cs). Everything
// lives in memory and is computed from what was sent: a pushed save is kept per player, a posted
// score shows up in the ranks, a new nickname is used in them. The contest notice, winners and the
// QQ-coin activity are the operator's settings (properties below). The marketing switches never turn
// on switch 19 (grant without billing): purchases stay with billing.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
    /// <summary>Marketing switch that would grant purchases without billing: never sent as on.</summary>
    public const int SkipBillingSwitch = 19;

    class Save { public string Tag; public int Ram; }
    class Rank { public string Uid; public string Nickname; public int Score; public int FeijiID; public long Order; }

    static readonly object s_lock = new object();
    static HttpListener s_listener;
    static Thread s_thread;

    static readonly Dictionary<string, NameValueCollection> s_machines = new Dictionary<string, NameValueCollection>();
    static readonly Dictionary<string, Save> s_saves = new Dictionary<string, Save>();
    static readonly Dictionary<string, Rank>[] s_ranks = { new Dictionary<string, Rank>(), new Dictionary<string, Rank>() };
    static readonly Dictionary<string, string> s_names = new Dictionary<string, string>();
    static readonly Dictionary<string, string> s_winners = new Dictionary<string, string>();
    static long s_order;

    /// <summary>Marketing switches (market/onOff.do), item i = MarketingController.isOn[i].</summary>
    public static int[] Switches = new int[50];
    public static bool IsUse = true;

    /// <summary>The contest notice (activity/notice.do): status "0" = running, other = ended (prizes given).</summary>
    public static string NoticeStatus = "0";
    public static string NoticeId = "1";
    public static string NoticeText = "指定赛进行中^排名靠前的玩家可获得奖励";

    /// <summary>The QQ-coin activity (activity/qb.do): state "-1" = no activity, "0" = open, "1" = claimed.</summary>
    public static string QbState = "-1";
    public static string QbText = "活动时间~通关即可领取Q币";
    public static string QbMapMax = "6";

    /// <summary>Phone numbers and QQ numbers sent by players, by uid.</summary>
    public static readonly Dictionary<string, string> Phones = new Dictionary<string, string>();
    public static readonly Dictionary<string, string> QQs = new Dictionary<string, string>();

    public static int Port { get; private set; }

    /// <summary>The address to give the game (BEAR_SERVER_URL).</summary>
    public static string Url => "http://127.0.0.1:" + Port;

    /// <summary>
    /// Starts listening on 127.0.0.1:port (0 = a free port) with empty data and the default settings;
    /// returns the port.
    /// </summary>
    public static int Start(int port)
    {
        Stop();
        Clear();
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        s_listener = listener;
        Port = port;
        s_thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "GameServer" };
        s_thread.Start();
        return port;
    }

    public static void Stop()
    {
        HttpListener listener = s_listener;
        s_listener = null;
        if (listener != null)
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }
        s_thread = null;
    }

    /// <summary>A prize for the player uid in the running contest (activity/winner.do).</summary>
    public static void AddWinner(string uid, string award)
    {
        lock (s_lock) s_winners[uid] = award;
    }

    static void Clear()
    {
        lock (s_lock)
        {
            s_machines.Clear(); s_saves.Clear(); s_names.Clear(); s_winners.Clear();
            s_ranks[0].Clear(); s_ranks[1].Clear();
            Phones.Clear(); QQs.Clear();
            s_order = 0;
            Switches = new int[50];
            IsUse = true;
            NoticeStatus = "0"; NoticeId = "1";
            NoticeText = "指定赛进行中^排名靠前的玩家可获得奖励";
            QbState = "-1"; QbText = "活动时间~通关即可领取Q币"; QbMapMax = "6";
        }
    }

    static void Serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            try { Handle(context); }
            catch (Exception e) { Console.WriteLine("[server] " + e.Message); }
        }
    }

    static void Handle(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        int slash = path.IndexOf('/', 1);
        path = slash > 0 ? path.Substring(slash + 1) : path.TrimStart('/');
        NameValueCollection form;
        using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
        {
            form = System.Web.HttpUtility.ParseQueryString(context.Request.HttpMethod == "GET" ? context.Request.Url.Query : reader.ReadToEnd());
        }
        object reply;
        lock (s_lock)
        {
            reply = Answer(path, form);
        }
        HttpListenerResponse response = context.Response;
        if (reply == null)
        {
            response.StatusCode = 404;
            response.Close();
            return;
        }
        string text = reply as string ?? JsonSerializer.Serialize(reply, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        byte[] body = Encoding.UTF8.GetBytes(text);
        response.ContentType = reply is string ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
        response.Close();
    }

    static object Ok(object obj) => obj == null ? new Dictionary<string, object> { ["code"] = 0 } : new Dictionary<string, object> { ["code"] = 0, ["object"] = obj };

    static object Answer(string path, NameValueCollection f)
    {
        string uid = f["uid"] ?? "";
        switch (path)
        {
            case "machine/add.do":
                s_machines[uid] = f;
                return Ok(null);
            case "market/onOff.do":
                int[] on = (int[])Switches.Clone();
                on[SkipBillingSwitch] = 0;
                return Ok(new { isUse = IsUse ? "1" : "0", isShowBuyBtn = "1", onOff = string.Join(",", on) });
            case "data/version.do":
                // No newer tables than the game's: the version sent back unchanged, nothing to fetch.
                return Ok(new { newVer = f["version"] ?? "0.0.0.0", fileVOs = new object[0] });
            case "data/file.do":
                return null;
            case "user/pushLocalBean.do":
                return PushSave(uid, f["tag"] ?? "", ParseInt(f["ram"]));
            case "activity/notice.do":
                return Ok(new { activitys = new[] { new { status = NoticeStatus, id = NoticeId, pic = NoticeText, name = "比赛规则^按最高分排名" } } });
            case "activity/winner.do":
                string award;
                bool won = s_winners.TryGetValue(uid, out award);
                return Ok(new { award = won ? new[] { new { award } } : new object[0] });
            case "activity/phone.do":
                Phones[uid] = f["phone"] ?? "";
                return Ok(null);
            case "activity/qb.do":
                return Ok(new { qbState = QbState, qbText = QbText, mapMax = QbMapMax });
            case "activity/qq.do":
                QQs[uid] = f["qq"] ?? "";
                return Ok(null);
            case "rank/myTop.do": return Ok(new { ranks = MyTop(s_ranks[0], uid) });
            case "rank/myTopNew.do": return Ok(new { ranks = MyTop(s_ranks[1], uid) });
            case "rank/worldTop.do": return Ok(new { ranks = Rows(Sorted(s_ranks[0]).Take(10)) });
            case "rank/worldTopNew.do": return Ok(new { ranks = Rows(Sorted(s_ranks[1]).Take(10)) });
            case "rank/newName.do":
                string name = f["nickname"] ?? "";
                s_names[uid] = name;
                foreach (Dictionary<string, Rank> board in s_ranks)
                {
                    Rank own;
                    if (board.TryGetValue(uid, out own)) own.Nickname = name;
                }
                return Ok(new { newName = name });
            case "rank/newScore.do":
                return NewScore(s_ranks[f["newZbs"] == "1" ? 1 : 0], uid, f);
        }
        return null;
    }

    /// <summary>
    /// Keeps the save with the higher counter: the one sent (reply code 0, the game keeps its own) or
    /// the one held (reply code 1 with it, the game takes it over).
    /// </summary>
    static object PushSave(string uid, string tag, int ram)
    {
        Save held;
        if (s_saves.TryGetValue(uid, out held) && held.Ram > ram)
        {
            return Ok(new { code = 1, user = new { tag = held.Tag, ram = held.Ram } });
        }
        s_saves[uid] = new Save { Tag = tag, Ram = ram };
        return Ok(new { code = 0 });
    }

    static object NewScore(Dictionary<string, Rank> board, string uid, NameValueCollection f)
    {
        int score = ParseInt(f["score"]);
        int oldRank = RankOf(board, uid);
        Rank own;
        if (!board.TryGetValue(uid, out own))
        {
            own = new Rank { Uid = uid, Score = int.MinValue };
            board[uid] = own;
        }
        string name;
        own.Nickname = s_names.TryGetValue(uid, out name) ? name : f["nickname"] ?? "";
        own.FeijiID = ParseInt(f["feijiID"]);
        if (score > own.Score)
        {
            own.Score = score;
            own.Order = ++s_order;
        }
        return Ok(new { result = new { score = score.ToString(), oldRank = oldRank.ToString(), rank = RankOf(board, uid).ToString() } });
    }

    static List<Rank> Sorted(Dictionary<string, Rank> board)
    {
        return board.Values.OrderByDescending(r => r.Score).ThenBy(r => r.Order).ToList();
    }

    /// <summary>1-based place of uid, 0 when not ranked.</summary>
    static int RankOf(Dictionary<string, Rank> board, string uid)
    {
        return Sorted(board).FindIndex(r => r.Uid == uid) + 1;
    }

    /// <summary>The player's own place with up to two players before and after it; empty when not ranked.</summary>
    static List<object> MyTop(Dictionary<string, Rank> board, string uid)
    {
        List<Rank> sorted = Sorted(board);
        int i = sorted.FindIndex(r => r.Uid == uid);
        if (i < 0) return new List<object>();
        int from = Math.Max(0, i - 2);
        return Rows(sorted.Skip(from).Take(Math.Min(sorted.Count, i + 3) - from), from);
    }

    static List<object> Rows(IEnumerable<Rank> ranks, int first = 0)
    {
        List<object> rows = new List<object>();
        int place = first;
        foreach (Rank r in ranks)
        {
            place++;
            rows.Add(new { rankMax = place.ToString(), nickname = r.Nickname, score = r.Score.ToString(), uid = r.Uid, feijiID = r.FeijiID });
        }
        return rows;
    }

    static int ParseInt(string s)
    {
        int v;
        return int.TryParse(s, out v) ? v : 0;
    }
}
