using System.Collections.Generic;

namespace LuaFramework.Manager
{
    /// <summary>
    /// The player's own data: profile, login days, lottery counters and card shop.
    /// </summary>
    public class GameDataManager : View
    {
        private PlayerInfo m_PlayerInfo = new PlayerInfo();
        private LotteryTimeData m_LotteryTimeData = new LotteryTimeData();
        private int m_Login7Day;
        private CardItemBuy m_CardItem;
        private CardItemBuy m_CardReviewItem;
        private List<NetCardBuy> m_CardShopList = new List<NetCardBuy>();

        public PlayerInfo GetPlayerInfo()
        {
            return m_PlayerInfo;
        }

        /// <summary>
        /// Days logged in for the seven-day reward.
        /// </summary>
        public int GetLogin7Day()
        {
            return m_Login7Day;
        }

        public void SetLogin7Day(int days)
        {
            m_Login7Day = days;
        }

        public LotteryTimeData GetLotteryTimeData()
        {
            return m_LotteryTimeData;
        }

        public void SetCardItemData(CardItemBuy data)
        {
            m_CardItem = data;
        }

        public void SetCardReviewItemData(CardItemBuy data)
        {
            m_CardReviewItem = data;
        }

        /// <summary>
        /// Puts the bought good's new state in the shop list, in place of the entry with its Id.
        /// </summary>
        public void ChangeCardShopList(NetCardBuy data)
        {
            int index = m_CardShopList.FindIndex(item => item.Id == data.Id);
            if (index < 0)
            {
                m_CardShopList.Add(data);
            }
            else
            {
                m_CardShopList[index] = data;
            }
        }
    }
}
