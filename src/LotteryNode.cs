/*
 * Runs one lottery button. Awake loads its table row by m_LotteryId. Start works out the remaining
 * draws and any free-draw countdown from the player's lottery timing data, then fills the labels.
 * Update counts the countdown down each frame. Every branch of Update rewrites isFree on the
 * shared LotteryBaseDB, so the flag tracks whether the button currently offers a free draw;
 * LotteryCheck reads it through IsCostEnough after a click.
 */
using System;
using UnityEngine;
using Logic;
using DataModel;
using GameDefine;
using TableConfig;

public class LotteryNode : MonoBehaviour
{
    /// <summary>
    /// Table key for this button, set per instance in the scene; ids 2, 4, 8 and 10 get countdown
    /// handling below.
    /// </summary>
    public int m_LotteryId = 1;
    public LotteryBaseDB m_BaseData;
    public UILabel m_CostNumber;
    public UILabel m_RemainTimes;
    public GameObject m_Button;
    public GameObject m_DisableButton;
    public UILabel labelName;
    public UILabel countDownLabel;
    public UILabel descLabel;

    public LotteryBaseDB BaseData
    {
        get
        {
            return m_BaseData;
        }
    }

    /// <summary>
    /// Table Time minus the matching used count; it stays 0 for ids with no branch below.
    /// </summary>
    private int remainTimes;
    /// <summary>
    /// Seconds left until the next free draw; 0 means no countdown is running.
    /// </summary>
    private float timeDiff;
    void Awake()
    {
        m_BaseData = ManagerHelper.GetDBDataManager().GetLotteryBase(m_LotteryId);
        m_BaseData.isFree = true;

    }

    void Start()
    {
        UIEventListener.Get(m_Button).onClick = OnClickBtn;
        // The preview button is found as a child named PreviewBut under this node.
        GameObject preBtn = transform.FindChild("PreviewBut").gameObject;
        UIEventListener.Get(preBtn).onClick = OnClickPreviewBtn;
        if (m_BaseData != null)
        {
            remainTimes = m_BaseData.Time;
            LotteryTimeData data = ManagerHelper.GetGameDataManager().GetLotteryTimeData();
            remainTimes = 0;
            timeDiff = 0;
            int count = 0;
            int count1 = 0;
            int serverTime = (int)PlayerDataManager.GetInstance().GetServerCurrentTime();
            if (m_BaseData.Id == 1)
            {
                remainTimes = m_BaseData.Time - data.SoldierFriendTime;

            }
            else if (m_BaseData.Id == 7)
            {
                remainTimes = m_BaseData.Time - data.EquipFriendTime;
            }
            else if (m_BaseData.Id == 8)
            {
                // Elapsed seconds since the last gold draw. Example: with a Countdown of 600, 200
                // elapsed seconds leave 400, while 700 elapsed seconds leave 0.
                timeDiff = serverTime - data.EGoldTime;
                count = data.EGoldCount;
                if (timeDiff > m_BaseData.Countdown)
                {
                    timeDiff = 0;
                }
                else
                {
                    timeDiff = m_BaseData.Countdown - timeDiff;
                }


                // There is no countdown when no gold draw has been used yet or when all Time draws
                // are used.
                if (count == 0 || count == m_BaseData.Time)
                {
                    timeDiff = 0;
                }

                remainTimes = m_BaseData.Time - data.EGoldCount;

                // With no draws left, the remaining-times row and the countdown label are hidden.
                if (remainTimes <= 0)
                {
                    m_RemainTimes.transform.parent.gameObject.SetActive(false);
                    countDownLabel.gameObject.SetActive(false);
                }
            }
            else if (m_BaseData.Id == 2)
            {
                timeDiff = serverTime - data.SGoldTime;
                count = data.SGoldCount;
                if (timeDiff > m_BaseData.Countdown)
                {
                    timeDiff = 0;
                }
                else
                {
                    timeDiff = m_BaseData.Countdown - timeDiff;
                }

                if (count == 0 || count == m_BaseData.Time)
                {
                    timeDiff = 0;
                }

                remainTimes = m_BaseData.Time - data.SGoldCount;

                if (remainTimes <= 0)
                {
                    m_RemainTimes.transform.parent.gameObject.SetActive(false);
                    countDownLabel.gameObject.SetActive(false);
                }
            }
            else if (m_BaseData.Id == 4)
            {
                remainTimes = m_BaseData.Time - data.SDiamondCount;
                timeDiff = serverTime - data.SDiamondTime;

                if (timeDiff > m_BaseData.Countdown)
                {
                    timeDiff = 0;
                }
                else
                {
                    timeDiff = m_BaseData.Countdown - timeDiff;
                }

                count1 = data.SDiamondCount;
                // The description is hidden when SoldierSuperCount is 0 or less.
                if (data.SoldierSuperCount <= 0)
                {
                    descLabel.gameObject.SetActive(false);
                }
            }
            else if (m_BaseData.Id == 10)
            {
                remainTimes = m_BaseData.Time - data.EDiamondCount;
                timeDiff = serverTime - data.EDiamondTime;
                if (timeDiff > m_BaseData.Countdown)
                {
                    timeDiff = 0;
                }
                else
                {
                    timeDiff = m_BaseData.Countdown - timeDiff;
                }

                count1 = data.EDiamondCount;
            }
            else
            {
                m_BaseData.isFree = false;
            }

            // Only a running countdown writes its first text here; Update keeps it current
            // afterwards.
            if (timeDiff != 0)
            {
                InitTime(timeDiff);
            }
            // Type 0 reads as the cost_name5 currency and any other type as cost_name13. The
            // description key is then chosen by comparing these localized strings, and the "2"
            // variants take the used diamond count.
            string typeName = m_BaseData.Type == 0 ? Localization.Get("cost_name5") : Localization.Get("cost_name13");

            if (descLabel != null)
            {
                string num = count1.ToString();
           
                if (typeName == Localization.Get("cost_name5"))
                {
                    if (count1 == 0)
                    {
                        descLabel.text = Localization.Format("LotteryPanel_LotteryMode/DescLabel1", typeName);
                    }
                    else
                    {
                        descLabel.text = Localization.Format("LotteryPanel_LotteryMode/DescLabel2", num, typeName);
                    }
                }
                if (typeName == Localization.Get("cost_name13"))
                {
                    if (count1 == 0)
                    {
                        descLabel.text = Localization.Format("LotteryPanel_LotteryMode/EquipmentDescLabel1", typeName);
                    }
                    else
                    {
                        descLabel.text = Localization.Format("LotteryPanel_LotteryMode/EquipmentDescLabel2", num, typeName);
                    }
                }
            }

            // Ids 2 and 8 keep their button enabled at zero. For other ids, the disabled button
            // replaces the live one and the count shows in red with color tags: Time 5 with 5 used
            // gives " [FF0000]0[FFFFFF]/5".
            if (remainTimes <= 0 && m_LotteryId != 2 && m_LotteryId != 8)
            {
                if (m_DisableButton != null)
                {
                    m_DisableButton.SetActive(true);
                    m_Button.SetActive(false);
                }
                if (m_RemainTimes != null)
                    m_RemainTimes.text = " [FF0000]"+ remainTimes.ToString() + "[FFFFFF]/" + m_BaseData.Time.ToString();
            }
            else
            {
                if (m_RemainTimes != null)
                    m_RemainTimes.text = " " + remainTimes.ToString() + "/" + m_BaseData.Time.ToString();
            }
            m_CostNumber.text = m_BaseData.Cost.ToString();
            labelName.text = m_BaseData.Name;
            m_BaseData.isFree = true;
        }
    }

    void Update()
    {
        // While a countdown runs, the entry is kept paid on every frame.
        if (timeDiff > 0)
        {
            countDownLabel.gameObject.SetActive(true);
            timeDiff = timeDiff - UnityEngine.Time.deltaTime;
            InitTime(timeDiff);
            m_BaseData.isFree = false;

        }
        else
        {
            // && binds before ||, so the entry is free when ids 2 or 8 still have draws left, or
            // when ids 4 or 10 have a negative remainder.
            if (remainTimes > 0 && (m_LotteryId == 2|| m_LotteryId == 8) || (remainTimes < 0 && (m_LotteryId == 4 || m_LotteryId == 10)))
            {
                m_CostNumber.text = Localization.Get("LotteryPanel_LotteryMode/DescLabel3");
                m_BaseData.isFree = true;
                countDownLabel.gameObject.SetActive(false);

                if (m_BaseData.Time == -1)
                {
                    countDownLabel.gameObject.SetActive(false);
                }

                // An entry with a Countdown of 0 shows its cost and stays paid, even when the test
                // above passes.
                if (m_BaseData.Countdown == 0)
                {
                    m_CostNumber.text = m_BaseData.Cost.ToString();
                    m_BaseData.isFree = false;
                }

            }
            else
            {
                m_CostNumber.text = m_BaseData.Cost.ToString();
                m_BaseData.isFree = false;
            }

            // The countdown label is hidden on every frame in which no countdown runs.
            if (countDownLabel != null)
                countDownLabel.gameObject.SetActive(false);
        }
    }

    void InitTime(float time)
    {
        // Only the Hours, Minutes and Seconds parts are shown: 3725.4 seconds give 1, 2 and 5.
        TimeSpan t = TimeSpan.FromSeconds(time);
        countDownLabel.text = Localization.Format("LotteryPanel_LotteryMode/DescLabel4", t.Hours, t.Minutes, t.Seconds);
    }

    void OnClickBtn(GameObject obj)
    {
        if (m_BaseData != null)
        {
            // Routes the click through the controller's static Instance, passing this node's own
            // LotteryBaseDB object.
            LotteryController.Instance.SelectLottery(m_BaseData);
        }
    }
    void OnClickPreviewBtn(GameObject obj)
    {
                Debug.Log("OnClickPreviewBtn");
                Debug.Log(m_BaseData);
                Debug.Log(m_BaseData.Type);
                Debug.Log(m_LotteryId);
        // Opens the preview with this entry's Type and lottery id.
        ManagerHelper.GetControlManager().CreateCtrl("Lottery", "LotteryPreView", m_BaseData.Type, m_LotteryId);
    }
}
