/*
 * Reports analytics events to the Android side through SDKHelp.CallUnityPlayer: simple events pass
 * one string, and rich events pass a string dictionary serialized to JSON. The diamond pair has to
 * be called in order: SaveDiamond stores a baseline, and SendEconomy later reports the current
 * diamonds minus that baseline as an economy event.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Game analytics: events go to the platform's tracking through the Android side.
/// </summary>
public class GameListener
{
    /// <summary>
    /// A static baseline shared by all callers; until the first SaveDiamond it is 0, so SendEconomy
    /// then reports the full balance.
    /// </summary>
    private static int m_SavedDiamond;

    public static void Init()
    {
        TrackEvent("launch", BundleVersion.version);
    }

    public static void BuyEvent(string orderId, int goodsType, string goodsId, string goodsDesc, double price, int count)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values["orderId"] = orderId;
        values["goodsType"] = goodsType.ToString();
        values["goodsId"] = goodsId;
        values["goodsDesc"] = goodsDesc;
        values["price"] = price.ToString();
        values["count"] = count.ToString();
        TrackRichEvent("purchase", values);
    }

    public static void Login()
    {
        TrackEvent("login", string.Empty);
    }

    public static void Share()
    {
        TrackEvent("share", string.Empty);
    }

    /// <summary>
    /// Keeps the player's diamonds, for SendEconomy to report the change since.
    /// </summary>
    public static void SaveDiamond()
    {
        m_SavedDiamond = ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond;
    }

    public static void SendEconomy(string reason)
    {
        // Saving 500 and now holding 420 gives -80, sent under the key reason; the int difference
        // becomes a float for SetEconomy.
        SetEconomy(reason, ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond - m_SavedDiamond);
    }

    public static void SetEconomy(string key, float value)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values[key] = value.ToString();
        TrackRichEvent("economy", values);
    }

    public static void TrackEvent(string eventName, string value)
    {
        SDKHelp.CallUnityPlayer("TrackEvent", eventName, value);
    }

    public static void TrackRichEvent(string eventName, Dictionary<string, string> values)
    {
        // Every value in the dictionary is a string, numbers included, so a count of 2 is sent as
        // "2".
        SDKHelp.CallUnityPlayer("TrackRichEvent", eventName, JsonSerializer.Serialize(values));
    }

    /// <summary>
    /// The attribution service's answer on where the install came from.
    /// </summary>
    public void didReceiveConversionData(string conversionData)
    {
        // Only logs the data; nothing else here reads it.
        Debug.Log("conversion data " + conversionData);
    }
}
