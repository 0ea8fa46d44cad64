/*
 * Drives a lottery screen. At start it filters, sorts and lays out three lists of lottery nodes,
 * then opens the soldier tab. A node click reaches SelectLottery through the static Instance,
 * which records the chosen id and runs LotteryCheck. That check sends a lottery request only after
 * the soldier-cap, draw-limit and cost tests pass, or at once while a guide step is active. The
 * server reply arrives through the net event registered in Awake, and a success switches to the
 * result scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logic;
using DataModel;
using TableConfig;
using LuaFramework;
using GameDefine;

public class LotteryController : MonoBehaviour
{
    public List<LotteryNode> m_LotterySoldierList = new List<LotteryNode>();
    public List<LotteryNode> m_LotteryEquipList = new List<LotteryNode>();
    public List<LotteryNode> m_LotteryFriendList = new List<LotteryNode>();

    public ToggleController toggleEquip;
    public ToggleController toggleSoldier;

    public GameObject objEquip;
    public GameObject objFriendBut;
    public GameObject objFriendUp;
    public GameObject objFriendScrollView;

    public UISprite btnBG;

    public List<GameObject> operatorsLimit = new List<GameObject>();

    public float Width = 200;

    public Vector3 m_StartPos = Vector3.zero;

    private LotteryBaseDB lotteryDBTemp;

    /// <summary>
    /// Set in Awake, so it is null until an instance wakes, and then points to the most recently
    /// awakened one; nodes reach SelectLottery through it.
    /// </summary>
    private static LotteryController m_Instance = null;
    public static LotteryController Instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;

        // The reply handler stays registered until OnDestroy removes it by event name.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.lotteryHandler.lottery", OnNetLotteryResult);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.lotteryHandler.lottery");
    }


    void Start()
    {
        // Drops nodes with no table data, closed entries, or the entry with Id 1. The i-- after
        // RemoveAt keeps the loop from skipping the element that slides into slot i.
        for (int i = 0; i < m_LotterySoldierList.Count; i++)
        {
            if (m_LotterySoldierList[i].BaseData == null || m_LotterySoldierList[i].BaseData.Open == 0 || m_LotterySoldierList[i].BaseData.Id == 1)
            {
                m_LotterySoldierList[i].gameObject.SetActive(false);
                m_LotterySoldierList.RemoveAt(i);
                i--;
            }
        }
        // Orders nodes by SN ascending, comparing by integer subtraction.
        m_LotterySoldierList.Sort(delegate(LotteryNode x, LotteryNode y)
            {
                return x.BaseData.SN - y.BaseData.SN;
            });

        // Lays the nodes out in a row: with Width 200, the third node sits at m_StartPos plus 400
        // on x.
        for (int i = 0; i < m_LotterySoldierList.Count; i++)
            m_LotterySoldierList[i].transform.localPosition = m_StartPos + new Vector3(Width * i, 0, 0);

        for (int i = 0; i < m_LotteryEquipList.Count; i++)
        {
            if (m_LotteryEquipList[i].BaseData == null || m_LotteryEquipList[i].BaseData.Open == 0 || m_LotteryEquipList[i].BaseData.Id == 7)
            {
                m_LotteryEquipList[i].gameObject.SetActive(false);
                m_LotteryEquipList.RemoveAt(i);
                i--;
            }
        }
        m_LotteryEquipList.Sort(delegate(LotteryNode x, LotteryNode y)
            {
                return x.BaseData.SN - y.BaseData.SN;
            });

        for (int i = 0; i < m_LotteryEquipList.Count; i++)
            m_LotteryEquipList[i].transform.localPosition = m_StartPos + new Vector3(Width * i, 0, 0);

        for (int i = 0; i < m_LotteryFriendList.Count; i++)
        {
            if (m_LotteryFriendList[i].BaseData == null || m_LotteryFriendList[i].BaseData.Open == 0)
            {
                m_LotteryFriendList[i].gameObject.SetActive(false);
                m_LotteryFriendList.RemoveAt(i);
                i--;
            }
        }
        m_LotteryFriendList.Sort(delegate(LotteryNode x, LotteryNode y)
        {
            return x.BaseData.SN - y.BaseData.SN;
        });

        for (int i = 0; i < m_LotteryFriendList.Count; i++)
            m_LotteryFriendList[i].transform.localPosition = m_StartPos + new Vector3(Width * i, 0, 0);
        
        // The soldier tab shows first: the equipment and friend views start hidden, and the
        // soldier toggle is clicked in code.
        objEquip.SetActive(false);
        objFriendScrollView.SetActive(false);
        toggleSoldier.OnClick();
    }

    private void OnNetLotteryResult(EventCustom ev)
    {
        Int32 nRet = ev.GetInt("ErrCode");
        // An ErrCode of -1 counts as success here; any other code shows an error box and stays on
        // this scene.
        if (nRet != -1)
        {
            UIMessageBox.ShowErrorCodeBox(nRet);
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.LotteryResult);
        
    }

    public static bool IsCostEnough(LotteryBaseDB data)
    {
        // Returns false only when the entry is not free and the Lua cost check returns false; a
        // free entry always passes.
        if (!data.isFree && !LuaHelper.isNotCostEnough(data.CostType, data.Cost))
        {
            return false;
        }
        return true;
    }

    static void ShowBuyLotteryPanel(LotteryBaseDB data, int disCount)
    {
        // The request goes out only if the confirm tip calls back with true.
        BuyLotteryConfirmTip.Create(data, disCount, isConfirm =>
        {
            if (isConfirm)
            {
                NetManager.LotteryDataReq.SendRequestLottery(data.Id, disCount);
            }
        });
    }

    public void SelectLottery(LotteryBaseDB lotteryData)
    {
        // The id is stored before any check, so it is set even when no request follows.
        SceneShardData.GetInstance().SetInt("LotteryDataId", lotteryData.Id);
        lotteryDBTemp = lotteryData;
        LotteryCheck(lotteryData, 0);
    }

    public static void LotteryCheck(LotteryBaseDB data, int disCount)
    {
        //如果抽阵灵判断当前阵灵是不是超过250个
        if (data.Id <= 6)
        {
            int count = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count;
            // Example: with 248 soldiers owned and a Quantity of 10, the total of 258 exceeds 250,
            // so no request is sent.
            if (count + data.Quantity > 250)
            {
                UIMessageBox.ShowInfoBox(Localization.Get("BoxTipsNode_Content"));

                return;
            }
        }
        LotteryTimeData timeData = ManagerHelper.GetGameDataManager().GetLotteryTimeData();
        if (data.Time != -1)
        {
            // A Time of -1 skips this check; otherwise only ids 1 and 7 are tested against their
            // used friend-draw counts.
            if ((data.Id == 1 && timeData.SoldierFriendTime >= data.Time) || (data.Id == 7 && timeData.EquipFriendTime >= data.Time))
            {
                UIMessageBox.ShowInfoBox(Localization.Get("warn_notimes"));
                return;
            }
        }

        //new player
        if (GuideHelpManager.GetInstance().currentId != 0)
        {
            // A nonzero guide step sends the request with no cost check.
            NetManager.LotteryDataReq.SendRequestLottery(data.Id, disCount);
            return;
        }

        if (IsCostEnough(data))
        {
            NetManager.LotteryDataReq.SendRequestLottery(data.Id, disCount);
            // When reached through SelectLottery, data is the node's own LotteryBaseDB object, so
            // this marks that node's entry as not free.
            data.isFree = false;
        }
    }

    public void OnReturnButtonClick()
    {
        NetManager.VersionReq.SendRequestVersionWithScene();
    }
}
