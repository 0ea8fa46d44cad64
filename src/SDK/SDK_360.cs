using System;

/// <summary>
/// The 360 platform's helper: makes order ids.
/// </summary>
public class SDK_360
{
    private static SDK_360 _Instance;

    public static SDK_360 mInstance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new SDK_360();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// A new order id: the time to the second, then a unique part.
    /// </summary>
    public string GenerateStringID()
    {
        return DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 8);
    }
}
