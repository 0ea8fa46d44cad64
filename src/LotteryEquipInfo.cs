/*
 * Fills an equipment info panel for one equipment id with its icon, name and stars, plus up to
 * three attribute rows read from the equipment table. The second and third rows and the
 * description start hidden and are shown one row at a time. While the loop fills a row, that row's
 * label pair is held in m_NameTemp and m_NumeTemp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic;
using DataModel;
using GameDefine;
using TableConfig;

public class LotteryEquipInfo : MonoBehaviour
{
    public UISprite m_Sprite;
    public UILabel m_EquipName;
    public UILabel m_AttName;
    public UILabel m_AttNumber;

    public UILabel m_AttName1;
    public UILabel m_AttNumber1;
    public UILabel m_AttDesc1;

    public UILabel m_AttName2;
    public UILabel m_AttNumber2;

    
    /// <summary>
    /// The label pair of the row being filled; it is reassigned on every loop pass.
    /// </summary>
    private UILabel m_NameTemp;
    private UILabel m_NumeTemp;

    public List<GameObject> m_StartList;
    public UISprite m_StarSprite;
    public GameObject m_StarParent;

    public void RefreshInfo(int equipId)
    {
        
        // The first row is never hidden here, only overwritten, so an unknown id leaves it as it
        // was.
        m_AttName1.gameObject.SetActive(false);
        m_AttNumber1.gameObject.SetActive(false);
        m_AttName2.gameObject.SetActive(false);
        m_AttNumber2.gameObject.SetActive(false);
        m_AttDesc1.gameObject.SetActive(false);
        
        // valueKind is 1 for flat stats (Atk, HP), which print as-is; every other attribute prints
        // as a percentage.
        int valueKind = -1;
        double Value= 0;
        EquipmentDataDB db = ManagerHelper.GetDBDataManager().GetEquipmentData(equipId);

        if (db != null)
        {
            m_Sprite.spriteName = "Equipment_icon_" + db.Icon;
            m_Sprite.MakePixelPerfect();
            m_EquipName.text = db.Name;
            PublicTools.SetSoldierStar(m_StartList, m_StarParent, m_StarSprite, db.Star);
            string[] Name = new string[]{string.Empty  ,string.Empty , string.Empty };
            // Attribute slots are read in order, and a name of "-1" returns at once. With
            // Attributes2 set to "-1", only the first row shows and the description stays hidden.
            for (int i = 0; i < 3; i++)
            {
                // Reset on each pass so that a flat stat in one row does not make the next row
                // print flat.
                valueKind = 0;
                if (i == 0)
                {
                    Name[0] = db.Attributes1;
                    m_NameTemp = m_AttName;
                    m_NumeTemp = m_AttNumber;
                    Value = db.Value1;
                }
                else if (i == 1)
                {
                    Name[1] = db.Attributes2;
                    m_NameTemp = m_AttName1;
                    m_NumeTemp = m_AttNumber1;
                    Value = db.Value2;
                }
                else if (i == 2)
                {
                    Name[2] = db.Attributes3;
                    m_NameTemp = m_AttName2;
                    m_NumeTemp = m_AttNumber2;
                    Value = db.Value3;
                }

                if (Name[i] == "-1")
                {
                    return;
                }

                if (i == 1)
                {
                    // The description line appears only when a second attribute exists.
                    m_AttDesc1.gameObject.SetActive(true);
                }

                // A name not listed below leaves the row's label text unchanged, and its value
                // prints as a percentage.
                if (Name[i] == "Atk")
                {
                    valueKind = 1;
                    m_NameTemp.text = Localization.Get("attribe_Atk");
                }
                else if (Name[i] == "HP")
                {
                    valueKind = 1;
                    m_NameTemp.text = Localization.Get("attribe_HP");
                }
                else if (Name[i] == "AtkS")
                {
                    m_NameTemp.text = Localization.Get("attribe_AtkS");
                }
                else if (Name[i] == "AtkDis")
                {
                    m_NameTemp.text = Localization.Get("attribe_AtkDis");
                }
                else if (Name[i] == "AtkRange")
                {
                    m_NameTemp.text = Localization.Get("attribe_AtkRange");
                }
                else if (Name[i] == "WS")
                {
                    m_NameTemp.text = Localization.Get("attribe_WS");
                }
                else if (Name[i] == "Crit")
                {
                    m_NameTemp.text = Localization.Get("attribe_Crit");
                }
                else if (Name[i] == "CritHurt")
                {
                    m_NameTemp.text = Localization.Get("attribe_CritHurt");
                }
                else if (Name[i] == "Dodge")
                {
                    m_NameTemp.text = Localization.Get("attribe_Dodge");
                }
                else if (Name[i] == "Food")
                {
                    m_NameTemp.text = Localization.Get("attribe_Food");
                }
                else if (Name[i] == "CD")
                {
                    m_NameTemp.text = Localization.Get("attribe_CD");
                }

                if (valueKind != 1)
                {

                    // Example: a Value of 0.125 prints as "12.50%", while a flat HP of 150 prints
                    // as "150".
                    m_NumeTemp.text = (Value * 100).ToString("0.00") + "%";
                }
                else
                {
                    m_NumeTemp.text = Value.ToString();
                }

                // The row is made visible only after both its texts are set.
                m_NameTemp.gameObject.SetActive(true);
                m_NumeTemp.gameObject.SetActive(true);

            }

        }
        
    }

}
