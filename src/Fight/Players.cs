using System.Collections.Generic;

namespace Fight
{
    /// <summary>
    /// The player's side of a battle: the soldiers sent out and the food that pays for them.
    /// </summary>
    public class LocalPlayer
    {
        private static LocalPlayer m_Instance;

        public float Food;
        public List<BattleSoldier> m_SoldierList = new List<BattleSoldier>();
        public float m_TowerSkillCD;
        public bool m_UpgradeFoodReady;

        public static LocalPlayer Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new LocalPlayer();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// A soldier of the team slot: 0-4 team A, 5-9 team B; null for an empty slot.
        /// </summary>
        public BattleSoldier GetBattleSoldier(int index)
        {
            LocalPlayerData data = FightData.GetInstance().LocalPlayer;
            PlayerSoldier soldier = index < 5 ? data.TeamAList[index] : data.TeamBList[index - 5];
            return soldier == null ? null : BattleSoldier.Create(soldier);
        }

        /// <summary>
        /// Puts the soldier on the field on the left side; an empty slot's null puts none.
        /// </summary>
        public void CreateSoldier(BattleSoldier soldier, TrackLine line)
        {
            RoleManager.Instance.AddRole(m_SoldierList, soldier, Camp.Left);
        }

        public void ClearTowerSkillCD()
        {
            m_TowerSkillCD = 0;
        }

        public void ReadyUpgradeFood()
        {
            m_UpgradeFoodReady = true;
        }
    }

    /// <summary>
    /// The other side of a battle.
    /// </summary>
    public class OpponentPlayer
    {
        private static OpponentPlayer m_Instance;

        public List<BattleSoldier> m_SoldierList = new List<BattleSoldier>();

        public static OpponentPlayer Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new OpponentPlayer();
                }
                return m_Instance;
            }
        }

        public void CreateSoldier(BattleSoldier soldier, TrackLine line)
        {
            RoleManager.Instance.AddRole(m_SoldierList, soldier, Camp.Right);
        }
    }
}
