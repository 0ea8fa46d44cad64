using System.Collections.Generic;

namespace Fight
{
    /// <summary>
    /// Something standing on the battlefield.
    /// </summary>
    public class Role
    {
        public int Id;
        public Camp camp;
    }

    public class RoleManager
    {
        private static RoleManager m_Instance;

        // Each side starts with its base (Id -1).
        public List<Role> m_RoleList = new List<Role> { new Role { Id = -1, camp = Camp.Left }, new Role { Id = -1, camp = Camp.Right } };

        public static RoleManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new RoleManager();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// The roles of a side; line NONE takes every lane.
        /// </summary>
        public List<Role> GetTargetListByCamp(TrackLine line, Camp camp)
        {
            return m_RoleList.FindAll(role => role.camp == camp);
        }

        /// <summary>
        /// A soldier onto the field of a side, and into that side's list.
        /// </summary>
        public void AddRole(List<BattleSoldier> sideList, BattleSoldier soldier, Camp camp)
        {
            if (soldier != null)
            {
                soldier.camp = camp;
                sideList.Add(soldier);
                m_RoleList.Add(soldier);
            }
        }
    }
}
