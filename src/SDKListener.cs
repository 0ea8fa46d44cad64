/*
 * Receives string callbacks from the native SDK and turns the init, login and pay results into
 * events sent through EventDispatcher. Each event carries the result as an int under "code". The
 * class also quits the app on exit, turns on SDK logging, sends player details back to the native
 * side, and moves to the login scene when the account is switched.
 */
using LuaFramework;
using SimpleJson;
using UnityEngine;

public class SDKListener : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 初始化回调
    public void OnInitHandler(string code)
    {
        Debug.Log("OnInitHandler=" + code);
        EventCustom evt = new EventCustom(EventDefine.SDK_INIT);
        // int.Parse throws if the native side sends anything that isn't a number, and then no
        // event is sent.
        evt.SetInt("code", int.Parse(code));
        EventDispatcher.GetInstance().DispatchEvent(evt);
    }

    // 登陆回调
    public void OnLoginHandler(string code)
    {
        Debug.Log("OnLoginHandler=" + code);
        EventCustom evt = new EventCustom(EventDefine.SDK_LOGIN);
        evt.SetInt("code", int.Parse(code));
        EventDispatcher.GetInstance().DispatchEvent(evt);
    }

    // 支付回调
    public void OnPayHandler(string code)
    {
        Debug.Log("OnPayHandler=" + code);
        // The pay result is sent as SDK_BUY_SUCCESS whatever the code is. Listeners have to check
        // "code" themselves, and SDKHelp counts only 0 as success.
        EventCustom evt = new EventCustom(EventDefine.SDK_BUY_SUCCESS);
        evt.SetInt("code", int.Parse(code));

        EventDispatcher.GetInstance().DispatchEvent(evt);
    }

    public void OnShowAdHandler(string code)
    {
    }

    public void OnExitHandler(string code)
    {
        Application.Quit();
    }

    public void OnGetSid(string code)
    {
        if (code.Equals(string.Empty))
        {
            Debug.LogError("get sid error!!");
            return;
        }
        Debug.LogError("get sid success!!code=" + code);
    }

    public void OpenLog()
    {
        SDKHelp.useLog = true;
    }

    public void GetPlayerInfo(string tag)
    {
        PlayerInfo pinfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();

        JsonObject jsonObj = new JsonObject();
        jsonObj["id"] = pinfo.Id;
        jsonObj["name"] = pinfo.Nick;
        jsonObj["level"] = pinfo.Level;
        jsonObj["serverId"] = pinfo.ServerId;
        jsonObj["createTime"] = pinfo.CreateTime;

        // Sends the caller's tag back together with the JSON text of the player's id, name, level,
        // serverId and createTime.
        SDKHelp.CallUnityPlayer("SetInfo", tag, jsonObj.ToString());
    }

    public void SwitchAccount()
    {
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Login);
    }
}
