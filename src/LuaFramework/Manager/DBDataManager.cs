using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaFramework.Manager
{
    /// <summary>
    /// The game's tables, by key, and the shipped data files.
    /// </summary>
    public class DBDataManager : View
    {
        /// <summary>
        /// A text file shipped in the data folder.
        /// </summary>
        public static string LoadConfigData(string fileName)
        {
            return File.ReadAllText(Application.dataPath + "/" + fileName);
        }

        /// <summary>
        /// Localization's loader: every language is a column of the one file Localization.txt.
        /// </summary>
        public static byte[] LoadLanguageData(string path)
        {
            return File.ReadAllBytes(Application.dataPath + "/Localization.txt");
        }

        public void OnInit()
        {
        }

        /// <summary>
        /// Layout changes for the prefab's children in the current language.
        /// </summary>
        public List<LangageStructDB> GetLanguageStructList(string prefab)
        {
            return SQLiteDataManager.GetInstance().Query<LangageStructDB>("SELECT * FROM LangageStructDB WHERE Prefab = $1 AND Language = $2", prefab, ConfigManager.language.ToString());
        }

        public EquipmentDataDB GetEquipmentData(int equipId)
        {
            return SQLiteDataManager.GetInstance().Row<EquipmentDataDB>("EquipmentDataDB", equipId);
        }

        public SoldierBase GetSoldierBase(int id)
        {
            return SQLiteDataManager.GetInstance().Row<SoldierBase>("SoldierBase", id);
        }

        public PropSkill GetPropSkillData(int id)
        {
            return SQLiteDataManager.GetInstance().Row<PropSkill>("PropSkill", id);
        }

        public ItemInfoData GetItemInfoData(int id)
        {
            return SQLiteDataManager.GetInstance().Row<ItemInfoData>("ItemInfoData", id);
        }

        public LotteryBaseDB GetLotteryBase(int id)
        {
            return SQLiteDataManager.GetInstance().Row<LotteryBaseDB>("LotteryBaseDB", id);
        }

        /// <summary>
        /// The operator's product code for a good; null if the operator does not sell it.
        /// </summary>
        public string GetSDKShopCode(string operators, int goodsType, string goodsId)
        {
            List<SDKShopCodeDB> rows = SQLiteDataManager.GetInstance().Query<SDKShopCodeDB>(
                "SELECT * FROM SDKShopCode WHERE Operators = $1 AND GoodsType = $2 AND GoodsId = $3", operators, goodsType, goodsId);
            return rows.Count > 0 ? rows[0].Code : null;
        }

        /// <summary>
        /// The items a stage can drop; empty if none.
        /// </summary>
        public List<CopiesItem> GetCopiesItem(int stageId)
        {
            return SQLiteDataManager.GetInstance().Query<CopiesItem>("SELECT * FROM CopiesItem WHERE StageId = $1", stageId);
        }
    }
}
