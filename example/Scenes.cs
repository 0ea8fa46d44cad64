// The scenes the engine would load from the game's scene files, built in code: the objects each holds and
// how their public fields are wired. A scene is built inactive and activated at the end, as a load does.
using LuaFramework;
using UnityEngine;

public static class Scenes
{
    // The first scene: settings, the game's generator, the platform listener and the UI camera.
    public static void First()
    {
        GameObject root = new GameObject("First");
        root.SetActive(false);
        Child(root, "ConfigBehaviour").AddComponent<ConfigBehaviour>();
        Child(root, "GlobalGenerator").AddComponent<GlobalGenerator>();
        Common(root);
        root.SetActive(true);
    }

    // The login scene: server nodes, the select-server panel and the login buttons.
    public static LoginController Login()
    {
        GameObject root = new GameObject("Login");
        root.SetActive(false);
        Common(root);
        LoginController login = Child(root, "LoginController").AddComponent<LoginController>();
        GameObject panel = login.gameObject;
        login.m_LoginBox = Child(panel, "LoginBox");
        login.m_LoginServerBtn = Child(panel, "LoginServerBtn").AddComponent<UIButton>();
        login.m_SelectServerBtn = Child(panel, "SelectServerBtn");
        login.objSdkServer = Child(panel, "SdkServer");
        login.objSdkServer.SetActive(false);
        Child(login.objSdkServer, "Button");
        login.m_AccountName = Child(panel, "AccountName").AddComponent<UILabel>();
        login.m_SelectServerNode = Node(panel, "SelectServerNode");
        login.m_SelectServerNode1 = Node(panel, "SelectServerNode1");
        login.gridButtons = Child(panel, "Buttons").AddComponent<UIGrid>();
        login.btnSDKLogin = Button(login.gridButtons.gameObject, "SDKLogin");
        login.btnFacebook = Button(login.gridButtons.gameObject, "Facebook");
        login.btnGoogle = Button(login.gridButtons.gameObject, "Google");
        login.m_SelectServer = Child(panel, "SelectServer");
        SelectServerController select = login.m_SelectServer.AddComponent<SelectServerController>();
        select.m_LastServerID1 = Node(login.m_SelectServer, "LastServer1");
        select.m_LastServerID2 = Node(login.m_SelectServer, "LastServer2");
        select.m_GridParent = Child(login.m_SelectServer, "Grid");
        select.m_GridParent.AddComponent<UIGrid>();
        GameObject serverInfo = new GameObject("ServerInfo");
        serverInfo.SetActive(false);
        Node(serverInfo, null);
        Resources.Add("Prefabs/ServerInfo", serverInfo);
        root.SetActive(true);
        return login;
    }

    static void Common(GameObject root)
    {
        Child(root, "SDKListener").AddComponent<SDKListener>();
        GameObject camera = Child(root, "UICamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        Child(camera, "PublicGameObject").AddComponent<PublicGameObject>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static UIButton Button(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        return go.AddComponent<UIButton>();
    }

    // A server node: its name label and state sprite; null name puts it on the given object.
    static ServerDataNode Node(GameObject parent, string name)
    {
        GameObject go = name == null ? parent : Child(parent, name);
        ServerDataNode node = go.AddComponent<ServerDataNode>();
        node.m_ServerName = Child(go, "Name").AddComponent<UILabel>();
        node.m_ServerState = Child(go, "State").AddComponent<UISprite>();
        return node;
    }
}
