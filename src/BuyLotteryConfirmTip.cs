/*
 * Shows a confirmation popup for buying a lottery entry. Create instantiates the prefab under the
 * shared public parent and calls Init, which fills in the name, price and currency icon and stores
 * the callback. Either button then reports the player's choice through the callback and destroys
 * the popup.
 */
using UnityEngine;
using System;

public class BuyLotteryConfirmTip : MonoBehaviour {

	public UILabel 								contentLabel;
	public UILabel 								priceLabel;
	public UISprite 								sprite;
	private Action<bool> 							m_EventCallback;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	private void Update ()
	{
	
	}

	public static BuyLotteryConfirmTip Create(LotteryBaseDB data,int disCount, Action<bool> eventCallback)
	{
		GameObject go=GetLuaBehaviour.LuaInstance.GetGameObject("BuyLotteryTipView");
		GameObject goParent=PublicTools.NewGameObject(go,Vector3.zero,PublicGameObject.publicGameObj);
		BuyLotteryConfirmTip item=goParent.GetComponent<BuyLotteryConfirmTip>();
		item.Init(data,disCount, eventCallback);
		return item;
	}

	public void Init(LotteryBaseDB data,int disCount, Action<bool> eventCallback)
	{
		contentLabel.text = Localization.Format("BuyLotteryTipView_SellTipBox/Content", data.Name);
		// The discounted price is shown only when both disCount and DiscCost are positive; for
		// example, disCount 1 with DiscCost 0 still shows Cost.
		priceLabel.text=disCount>0&&data.DiscCost>0?data.DiscCost.ToString():data.Cost.ToString();
		sprite.spriteName = GetLotteryCost(data.CostType);
		sprite.MakePixelPerfect ();
		// MakePixelPerfect has just set the icon to its native sprite size, so this scale draws it
		// at half that size.
		sprite.transform.localScale = new Vector3 (0.5f,0.5f,1);
		this.m_EventCallback = eventCallback;
	}


	public void OnConfirmButtonClick()
	{
		if (null != m_EventCallback)
		{
			m_EventCallback (true);
		}
		Destroy(gameObject);
	}

	public void OnCancelButtonClick()
	{
		if (null != m_EventCallback)
		{
			m_EventCallback (false);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Any cost type other than 3 or 4 falls back to the "MailReward_2" sprite.
	/// </summary>
	public static string GetLotteryCost (int costType)
	{
		if (costType == 4)
			return "MailReward_4";
		if (costType == 3)
			return "MailReward_3";
		return "MailReward_2";
	}

}
