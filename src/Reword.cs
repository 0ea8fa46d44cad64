/*
 * Renders one daily login reward slot. Init picks the atlas, icon, count and name from the reward
 * type. It shows mReciviedAnim when GetR is 0, and shows selectedBack when the player's login days
 * reach the reward's Day and GetR is 1. A click rechecks that condition, registers a one-shot
 * handler and sends the claim request. On success the mark tweens in, and when the tween ends
 * DisplayMsg triggers the day update and opens the Lua reward box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Reword : MonoBehaviour
{
	public UISprite mSprite;
	public UILabel mNumLabel;
	public GameObject mReciviedAnim;
	public UISprite soldierBack;//武将品级框
	public GameObject selectedBack;//超级体力弹框
	public UILabel txtNum;//显示数量
	public UISprite spStar;//显示星级
	public UILabel txtName;//显示名称
	RewardInfo _rewardInfo;
	/// <summary>
	/// Display name of the reward, set by every handled case in Init; any other type leaves it
	/// unchanged.
	/// </summary>
	string _name;
	public void Init(RewardInfo rewardInfo,int type,int id,int num)
	{
		_rewardInfo=rewardInfo;
		mReciviedAnim.SetActive(_rewardInfo.GetR==0);
		//默认关闭显示的组件
		spStar.gameObject.SetActive(false);
		txtNum.gameObject.SetActive(false);
		mNumLabel.gameObject.SetActive(false);
		txtName.gameObject.SetActive(false);

		selectedBack.SetActive(ManagerHelper.GetGameDataManager().GetLogin7Day()>=_rewardInfo.Day&&_rewardInfo.GetR==1);



		// Types 0 to 4 and 14 differ only in sprite; they share the count label and a name key
		// made of "cost_name" plus the type, so type 14 reads "cost_name14". Types 5, 6, 7 and 13
		// look up their own data by id. Any unlisted type leaves the labels hidden and the sprite
		// as it was.
		switch (type)
		{
			case 0://铜钱
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Public");
				mSprite.spriteName="MailReward_0";
				mSprite.MakePixelPerfect();
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=Localization.Get("cost_name"+type);
				break;
			case 1://体力
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Public");
				mSprite.spriteName="MailReward_1";
				mSprite.MakePixelPerfect();
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=Localization.Get("cost_name"+type);
				break;
			case 2:
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Public");
				mSprite.spriteName="Shop_zuanshi_2";
				mSprite.MakePixelPerfect();
				mSprite.gameObject.transform.localPosition=Vector3.zero;
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=Localization.Get("cost_name"+type);
				break;
			case 3:
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Public");
				mSprite.spriteName="Shop_jinbi_2";
				mSprite.MakePixelPerfect();
				mSprite.gameObject.transform.localPosition=Vector3.zero;
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=Localization.Get("cost_name"+type);
				break;
			case 4:
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Public");
				mSprite.spriteName="MailReward_4";
				mSprite.MakePixelPerfect();
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=Localization.Get("cost_name"+type);
				break;
			case 14://竞技场积分
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Public");
				mSprite.spriteName="Arena_jingjidian_icon";
				mSprite.MakePixelPerfect();
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=Localization.Get("cost_name"+type);
				break;
			case 5://武将
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("SoldierBody_Icon");
				SoldierBase soldierBase=ManagerHelper.GetDBDataManager().GetSoldierBase(id);
				// The head sprite name is built from the soldier model's skeleton and grade, then
				// sized through UISpriteAdapt with 103 by 95.
				mSprite.spriteName=PublicTools.GetSoldierHeadAllName(soldierBase.GetModelData().Skl,soldierBase.GetModelData().Grade);
				mSprite.MakePixelPerfect();
				PublicTools.UISpriteAdapt(mSprite,103,95);
				mSprite.gameObject.transform.localPosition=Vector3.zero;
				//增加武将品级框，显示数量替换为名称
				soldierBack.spriteName="Pokedex_pinji"+soldierBase.Star;
				txtName.text=soldierBase.Name;
				txtName.gameObject.GetComponent<UIWidget>().pivot=UIWidget.Pivot.Center;
				txtName.transform.localPosition=new Vector3(0,txtName.transform.localPosition.y,0);
				txtName.gameObject.SetActive(true);
				_name=soldierBase.Name;
				break;
			case 6://技能
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas("Propskill");
				// The sprite name appends id to "Prop_skill_0", so id 3 gives "Prop_skill_03". The
				// name is looked up by _rewardInfo.ItemId rather than by id.
				mSprite.spriteName="Prop_skill_0"+Convert.ToString(id);
				mSprite.MakePixelPerfect();
				mSprite.gameObject.transform.localPosition=Vector3.zero;
				txtNum.text=num.ToString();
				txtNum.gameObject.SetActive(true);
				_name=ManagerHelper.GetDBDataManager().GetPropSkillData(_rewardInfo.ItemId).Name;
				break;
			case 7://物品
				ItemInfoData itemInfoData=ManagerHelper.GetDBDataManager().GetItemInfoData(id);
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas(itemInfoData.AtlasName);
				mSprite.spriteName=itemInfoData.Icon;
				mSprite.MakePixelPerfect();
				PublicTools.UISpriteAdapt(mSprite,103,95);
				mNumLabel.text="x"+ num.ToString();
				spStar.gameObject.SetActive(true);
				// The star strip is 34 units wide per star, so a 3-star item gets a 102 by 34
				// strip.
				spStar.SetDimensions(34*itemInfoData.Star,34);
				txtName.text=itemInfoData.Name;
				txtName.gameObject.SetActive(true);
				mNumLabel.gameObject.SetActive(true);
				_name=itemInfoData.Name;
				break;
			case 13:	//扫荡用的免费宝箱
				// Chests take the same path as items: lookup by id, an "x"-prefixed count and a
				// star strip.
				ItemInfoData chestInfoData=ManagerHelper.GetDBDataManager().GetItemInfoData(id);
				mSprite.atlas=ManagerHelper.GetResManager().LoadAtlas(chestInfoData.AtlasName);
				mSprite.spriteName=chestInfoData.Icon;
				mSprite.MakePixelPerfect();
				PublicTools.UISpriteAdapt(mSprite,103,95);
				mNumLabel.text="x"+ num.ToString();
				spStar.gameObject.SetActive(true);
				spStar.SetDimensions(34*chestInfoData.Star,34);
				txtName.text=chestInfoData.Name;
				txtName.gameObject.SetActive(true);
				mNumLabel.gameObject.SetActive(true);
				_name=chestInfoData.Name;
				break;
		}
	}
	/// <summary>
	/// 领取动画
	/// </summary>
	public void ReciviedAnimation()
	{
		selectedBack.SetActive(false);
		mReciviedAnim.SetActive(true);   
		// The mark starts at ten times its size and shrinks to normal over half a second;
		// DisplayMsg runs when the tween finishes.
		mReciviedAnim.transform.localScale = new Vector3 (10f, 10f, 10f);
		TweenScale ts = TweenScale.Begin (mReciviedAnim, 0.5f, Vector3.one);
		ts.SetOnFinished(DisplayMsg);
	}
	/// <summary>
	/// 领取
	/// </summary>
	public void OnBtnGetClick()
	{
		// This is the same condition that shows selectedBack, so a click on a day not yet reached
		// or on an already claimed reward sends nothing.
		if(ManagerHelper.GetGameDataManager().GetLogin7Day()>=_rewardInfo.Day&&_rewardInfo.GetR==1)
		{
			EventDispatcher.GetInstance().RegisterNetEventListener("connector.activityHandler.getLoginReward", OnGetReward);
			NetManager.DaysRewardDataReq.SendGetReward(_rewardInfo.Day);
		}
	}
	void OnGetReward(EventCustom ev )
	{
		// The handler unregisters itself on the first reply, so each click listens for only one
		// response.
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.activityHandler.getLoginReward");
		int ret=ev.GetInt("ErrCode");
		// -1 marks success; any other code shows an error and leaves the slot unchanged.
		if(ret!=-1)
		{
			UIMessageBox.ShowErrorCodeBox(ret);
			return ;
		}
		ReciviedAnimation();
	}
	/// <summary>
	/// 提示领取成功
	/// </summary>
	public void DisplayMsg()
	{
		DataChangeSystem.RegisterDay("RegisterDay");
		// Builds a one-item list from the reward's type, id and count for the Lua reward box.
		CommonItem c=new CommonItem();
		c.Type=_rewardInfo.ItemType;
		c.KeyId=_rewardInfo.ItemId;
		c.Num=_rewardInfo.ItemNum;
		List<CommonItem> list=new List<CommonItem>(){c};

		LuaFramework.Util.CallMethod("UIHelper","ShowRewardBox",list);
	}
}
