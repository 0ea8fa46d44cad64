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
        private Dictionary<int, EquipmentDataDB> m_Equipment = new Dictionary<int, EquipmentDataDB>();
        private Dictionary<int, SoldierBase> m_SoldierBase = new Dictionary<int, SoldierBase>();
        private Dictionary<int, PropSkill> m_PropSkill = new Dictionary<int, PropSkill>();
        private Dictionary<int, ItemInfoData> m_ItemInfo = new Dictionary<int, ItemInfoData>();
        private Dictionary<int, LotteryBaseDB> m_LotteryBase = new Dictionary<int, LotteryBaseDB>();
        private Dictionary<int, List<CopiesItem>> m_CopiesItem = new Dictionary<int, List<CopiesItem>>();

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
            return Find(m_Equipment, equipId);
        }

        public SoldierBase GetSoldierBase(int id)
        {
            return Find(m_SoldierBase, id);
        }

        public PropSkill GetPropSkillData(int id)
        {
            return Find(m_PropSkill, id);
        }

        public ItemInfoData GetItemInfoData(int id)
        {
            return Find(m_ItemInfo, id);
        }

        public LotteryBaseDB GetLotteryBase(int id)
        {
            return Find(m_LotteryBase, id);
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
            List<CopiesItem> items = Find(m_CopiesItem, stageId);
            return items != null ? items : new List<CopiesItem>();
        }

        private static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> table, TKey key) where TValue : class
        {
            TValue value;
            table.TryGetValue(key, out value);
            return value;
        }
    }
}
