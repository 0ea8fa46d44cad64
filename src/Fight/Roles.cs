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

        public List<Role> m_RoleList = new List<Role>();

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
    }
}
