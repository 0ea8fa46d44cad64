using System.Collections.Generic;

/// <summary>
/// The answer to a card shop purchase: the good's new state, what was bought and the new totals.
/// </summary>
public class NetCardBuy
{
    public int CanBuyNum;
    public int State;
    public List<CommonItem> Goods = new List<CommonItem>();
    public int Id;
    public int Gold;
    public int Diamond;
    public VIPInfo VIPInfo = new VIPInfo();
}

/// <summary>
/// The player's VIP state as a purchase leaves it.
/// </summary>
public class VIPInfo
{
    public int Level;
}

/// <summary>
/// A card shop purchase kept by the game data: the good and what it gave.
/// </summary>
public class CardItemBuy
{
    public int Id;
    public List<CommonItem> Goods;

    public CardItemBuy(NetCardBuy data)
    {
        Id = data.Id;
        Goods = data.Goods;
    }
}
