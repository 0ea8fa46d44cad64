using System.Collections.Generic;

namespace Fight
{
    /// <summary>
    /// The teams the player takes into battle.
    /// </summary>
    public class FightData
    {
        private static FightData m_Instance;

        public LocalPlayerData LocalPlayer { get; private set; }

        public static FightData GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new FightData();
                m_Instance.LocalPlayer = new LocalPlayerData();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Two teams of five slots; an empty slot is null.
    /// </summary>
    public class LocalPlayerData
    {
        public List<PlayerSoldier> TeamAList = new List<PlayerSoldier>(new PlayerSoldier[5]);
        public List<PlayerSoldier> TeamBList = new List<PlayerSoldier>(new PlayerSoldier[5]);
    }

    /// <summary>
    /// The battle chosen to play.
    /// </summary>
    public class BattleInfo
    {
        public string InstanceName;
    }

    public class FightDataManager
    {
        private static FightDataManager m_Instance;

        public BattleInfo CurrentBattle;

        public static FightDataManager Instance()
        {
            if (m_Instance == null)
            {
                m_Instance = new FightDataManager();
            }
            return m_Instance;
        }

        public void SetBattle(string name)
        {
            CurrentBattle = new BattleInfo();
            CurrentBattle.InstanceName = name;
        }
    }
}
