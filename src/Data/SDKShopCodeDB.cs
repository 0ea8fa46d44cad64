/// <summary>
/// An operator's product code for a good, for SMS payment.
/// </summary>
public class SDKShopCodeDB
{
    public string Operators;
    public int GoodsType;
    public string GoodsId;
    public string Code;
}
