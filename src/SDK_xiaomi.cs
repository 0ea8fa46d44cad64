/*
 * Wraps calls into the Android activity class for login, payment and exit. Each call is passed on
 * by name through SDKHelp.CallSdkApiM, while init only writes a log line.
 */
using UnityEngine;
using LuaFramework;
using SimpleJson;

public class SDK_xiaomi
{
    private const string PRODUCTCODE = "com.veldarex.stonego.";

    private SDK_xiaomi() { }
    private static SDK_xiaomi _Instance;

    
    public static string platformUID = string.Empty;


    public static SDK_xiaomi mInstance
    {
        get
        {
            if(_Instance != null)
            {
                return _Instance;
            }
            return new SDK_xiaomi();
        }
    }

    public string getProductCode(string mId)
    {

        // Adds the package prefix to the id, so "5" becomes "com.veldarex.stonego.5".
        return PRODUCTCODE + mId;
    }

    public string getOrderId()
    {

        // Order ids come from SDK_360's generator, not from this class.
        return SDK_360.mInstance.GenerateStringID();
    }

    public void login()
    {
        Debug.LogError("login()");
        SDKHelp.CallSdkApiM("login");//    登录
    }

    public void pay(string productId, string price,string orderId ,string type)//       充值
    {
        Debug.LogError("pay()\nproductId=" + productId + "\nprice=" + price + "\norderId=" + orderId + "\ntype=" + type);
        // The arguments reach the Java side in this order: productId, price, orderId, type, all as
        // strings.
        SDKHelp.CallSdkApiM("pay", productId, price, orderId, type);
    }

    public void exitSDK()//   退出
    {
        SDKHelp.CallSdkApiM("exit");
    }

    public void init()
    {
        Debug.LogError("init()");
    }
} 
