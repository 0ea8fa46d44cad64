using UnityEngine;

public static class UCConfig
{
    //游戏的gameId 必须设置
    public static int gameid = 0;

    //服务器id, 默认是 0
    public static int serverid = 0;

    //调试开关， 正式发布时，必须把该属性设置为 false
    public static bool debugMode = false;

    // 设置SDK日志级别
    // iOS SDK当前日志分为： Verbose, Debug, Error, None,
    // Android SDK当前日志分为： Verbose, Debug, Info, Warning, Error, None
    public static int logLevel = 2;

    // SDK运行时的界面方向
    // 值1表示是横/手机， 2表示竖/手机， 3表示竖/平板， 4表示横/平板。
    // 此属性只在android生效, iOS游戏的方向只能在Xcode中配置。
    public static int orientation = 1;

    //是否允许充值历史画面的显示 默认为 false
    public static bool enablePayHistory = false;

    //是否允许退出帐户，暂时注销掉 默认为false, 这个选项在以前的sdk中默认为 true
    //此属性只在android生效
    public static bool enableLogout = false;

    /// <summary>
    /// Status flags kept for other code. Nothing in this file reads or sets them.
    /// </summary>
    public static bool inited = false;
    public static int initRetryTimes = 0;
    public static bool logined = false;
}

public class UCGameSdkHelper
{

    /// <summary>
    /// InitSDK and Login never set isInitOK or isLoginOK. They only forward to UCGameSdk.
    /// </summary>
    public static bool isInitOK = false;
    //操作sdk

    public static void InitSDK()
    {
        // The argument order must match UCGameSdk.initSDK. The second argument is a fixed 0, not
        // logLevel.
        UCGameSdk.initSDK(
                UCConfig.debugMode,
                0,
                UCConfig.gameid,
                UCConfig.serverid,
                UCConfig.orientation,
                UCConfig.enablePayHistory,
                UCConfig.enableLogout);
    }

    public static void ExitSDK()
    {
        UCGameSdk.exitSDK();
    }

    public static bool isLoginOK = false;

    public static void Login()
    {
        // Always passes false and an empty string, whatever the config holds.
        UCGameSdk.login(false, "");
    }

    public static void Logout()
    {
        UCGameSdk.logout();
    }
}
