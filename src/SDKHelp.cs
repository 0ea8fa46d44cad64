using UnityEngine;
using SimpleJson;

public class SDKHelp {
    public const string LOG_LOGIN = "login";
    public const string LOG_LEVELUP = "levelup";
    public const string LOG_PAY = "pay";

    public static int serverId = 1;
    public static string payUrl = "http://203.0.113.10:5440";
    public static bool active = false;
    public static string type = string.Empty;
    public static string token = string.Empty;
    public static string sms = string.Empty;
    public static bool useLog = false;
    private static string _operators = string.Empty;
    public static string lastPayChannel = "veldarex";

    private static double lastPayPrice = 0;
    private static int lastPayCount = 0;
    private static string lastPayOrderId = null;
    private static string lastPayGoodsID = null;
    private static int lastPayGoodsType = 0;
    private static string lastPayGoodsDesc = null;

    static SDKHelp()
    {
        EventDispatcher.GetInstance().RegisterFixedEventListener(EventDefine.SDK_BUY_SUCCESS, SDKBuySuccessHandler);
    }

    public static void Init()
    {
        Debug.Log("# sdk Init");
        active = true;
        SDK_JAVA_CLASS = ConfigManager.bundleIdentifier + ".MainActivity";
        CallUnityPlayer("Init");
    }

    private static void SDKBuySuccessHandler(EventCustom evt)
    {
        int code = evt.GetInt("code");
        if (code == 0)
        {
            GameListener.BuyEvent(lastPayOrderId, lastPayGoodsType, lastPayGoodsID, lastPayGoodsDesc, lastPayPrice, lastPayCount);

            if (lastPayChannel == "migu" || lastPayChannel == "unipay" || lastPayChannel == "dianxin")
            {
                PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                player.MonthExpense += lastPayPrice;
                player.DailyExpense += lastPayPrice;
            }
        }
    }

    public static void PopupLogin(string type = "")
    {
        Debug.Log("# sdk PopupLogin type = " + type);

        if (type == "facebook")
        {
            CallSdkApi("FBLogin");
        }
        else if (type == "google")
        {
            CallSdkApi("googleLogin");
        }
        else
        {
            CallUnityPlayer("Login");
        }
    }

    public static string GetOperators()
    {
        if (string.IsNullOrEmpty(_operators))
        {
#if UNITY_ANDROID
            int type = GetUnityPlayerInt("GetOperators");
            switch (type)
            {
                case 0:
                    _operators = "migu";
                    break;
                case 1:
                    _operators = "unipay";
                    break;
                case 2:
                    _operators = "dianxin";
                    break;
            }
#endif
        }

        return _operators;
    }

    //notsms == 1 必须走sdk 支付   notsms ==0 可以走短信计费
    private static bool CheckSMSPay()
    {
        bool sms = false;
        if (ConfigManager.smsPay)
        {
            if (GetOperators() == "migu" && ConfigManager.smsPay_migu)
            {
                sms = true;
            }
            else if (GetOperators() == "unipay" && ConfigManager.smsPay_unipay)
            {
                sms = true;
            }
            else if (GetOperators() == "dianxin" && ConfigManager.smsPay_dianxin)
            {
                sms = true;
            }
        }

        if (sms)
        {
            PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
            if (player.DailyExpense >= ConfigManager.dailyExpense || player.MonthExpense >= ConfigManager.monthExpense)
            {
                sms = false;
            }
        }

        return sms;
    }

    public static void PaySMS(string cpOrderID, int goodsType, string goodsID, string goodName, string goodsDesc, double price, int count)
    {
        string productId = string.Empty;

        Debug.Log("##PaySMS " + goodName);
        lastPayPrice = price;
        lastPayCount = count;
        lastPayOrderId = cpOrderID;
        lastPayGoodsID = goodsID;
        lastPayGoodsType = goodsType;
        lastPayGoodsDesc = goodsDesc;
#if UNITY_ANDROID
        if (CheckSMSPay())
        {
            productId = ManagerHelper.GetDBDataManager().GetSDKShopCode(GetOperators(), goodsType, goodsID);
            if (!string.IsNullOrEmpty(productId))
            {
                lastPayChannel = GetOperators();
                Debugger.Log("## pay " + productId);
                CallUnityPlayer("Pay", new object[] { 0, (float)price * count, goodName, productId });
            }
        }
        else
        {
            CallUnityPlayer("Pay", new object[] { 1, (float)(price * count), goodName.ToString(), cpOrderID });
        }
#endif
    }

    public static void Pay(string cpOrderID, int goodsType, string goodsID, string goodName, string goodsDesc, double price, int count)
    {

        Debug.Log("##Pay " + goodName);
        float lastPrice = (float)(price * count);
        string productId = "1";
        string payCode = string.Empty;

        lastPayPrice = price;
        lastPayCount = count;
        lastPayOrderId = cpOrderID;
        lastPayGoodsID = goodsID;
        lastPayGoodsType = goodsType;
        lastPayGoodsDesc = goodsDesc;

#if UNITY_ANDROID
        payCode = ManagerHelper.GetDBDataManager().GetSDKShopCode(GetOperators(), goodsType, goodsID);
        lastPayChannel = GetChannelName();
#endif

        CallUnityPlayer("Pay", new object[] { 1, lastPrice, goodName, cpOrderID });
    }

    public static void LogTrigger(string type)
    {
        if (useLog)
        {
            CallUnityPlayer("LogTrigger", new object[] { type });
        }
    }

    public static string GetSid()
    {
        Debug.Log("# sdk GetSid");
        return GetUnityPlayer("GetSid");
    }

    public static void OpenUserCenter()
    {
    }

    public static void OpenPayVnpt()
    {
    }

    public static void Invites()
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["GUID"] = ManagerHelper.GetGameDataManager().GetPlayerInfo().GUID;
        jsonObj["TYPE"] = 222;
        ManagerHelper.GetNetManager().SendNotify("connector.taskHandler.shareGameTask", jsonObj);
        CallSdkApi("facebookInvites");
    }

    public static void OnShowAD()
    {
        CallSdkApi("showAD");
    }

    public static void Share(string title)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["GUID"] = ManagerHelper.GetGameDataManager().GetPlayerInfo().GUID;
        jsonObj["TYPE"] = 221;
        ManagerHelper.GetNetManager().SendNotify("connector.taskHandler.shareGameTask", jsonObj);

        CallUnityPlayer("facebookShare", title);

        GameListener.Share();
    }

    public static void googleSubmitScore(string code, string num)
    {
        CallUnityPlayer("submitScore");
    }

    public static void submitAchievement(string code)
    {
        CallUnityPlayer("submitAchievement", code);
    }

    public static void getAllLeaderboardsIntent()
    {
        CallUnityPlayer("getAllLeaderboardsIntent");
    }

    public static void getAchievementsIntent()
    {
        CallUnityPlayer("getAchievementsIntent");
    }
    public static void Evaluate()
    {
        CallUnityPlayer("starShare");
    }
    public static void Like()
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj["GUID"] = ManagerHelper.GetGameDataManager().GetPlayerInfo().GUID;
        jsonObj["TYPE"] = 199;
        ManagerHelper.GetNetManager().SendNotify("connector.taskHandler.shareGameTask", jsonObj);

        CallUnityPlayer("facebookLike");
    }

    public static void Exit()
    {
        Debug.Log("# sdk Exit");
        CallUnityPlayer("Exit");
    }

    public static int IsOnline()
    {
        return GetUnityPlayerInt("IsOnline");
    }

    private static string _channelName;
    public static string GetChannelName()
    {
        Debug.Log("# sdk GetChannelName");
        if (string.IsNullOrEmpty(_channelName))
        {
            _channelName = GetUnityPlayer("GetChannelName");
        }
        return _channelName;
    }

    public static void UpdateLogin()
    {

        PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();

        string roleId = player.Id.ToString();
        string roleName = player.GUID;
        string roleNick = player.Nick;
        string diamondNum = player.Id.ToString();
        string balanceNum = player.Id.ToString();
        string levelNum = player.Level.ToString();
        string lastTime = player.LastTime.ToString();

        LogTrigger(SDKHelp.LOG_LOGIN);
    }

    public static void UpdatePlayerInfo()
    {
        PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();

        string roleId = player.Id.ToString();
        string roleName = player.GUID;
        string roleNick = player.Nick;
        string diamondNum = player.Id.ToString();
        string balanceNum = player.Id.ToString();
        string levelNum = player.Level.ToString();
        string lastTime = player.LastTime.ToString();

        LogTrigger(SDKHelp.LOG_LEVELUP);

    }

    private static void CallSdkApi(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.CallStatic(apiName, args);
            }
        }
    }

    private static string CallStringSdkApi(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.CallStatic<string>(apiName, args);
            }
        }
    }
    private static string SDK_JAVA_CLASS = "com.veldarex.stonego.MainActivity";
    public static void CallSdkApiM(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            Debug.LogError("CallSdkApiM" + apiName + "SDK_JAVA_CLASS" + SDK_JAVA_CLASS);
            jc.Call(apiName , args);
        }
    }

    public static void CallUnityPlayer(string apiName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(apiName);
            }
        }
    }

    public static int GetUnityPlayerInt(string apiName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<int>(apiName);
            }
        }
    }

    public static string GetUnityPlayer(string apiName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<string>(apiName);
            }
        }
    }

    public static void CallUnityPlayer(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(apiName, args);
            }
        }
    }

    public static string GetUnityPlayer(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<string>(apiName, args);
            }
        }
    }
}
