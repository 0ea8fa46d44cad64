using System.Collections.Generic;
using UnityEngine;

namespace Fight
{
    /// <summary>
    /// The battle screen: the barrack frames and the pause button.
    /// </summary>
    public class BattleUIController : MonoBehaviour
    {
        public static BattleUIController Instance;

        public List<ProduceSoldierFrame> m_BarrackList = new List<ProduceSoldierFrame>();
        public PauseButton m_Pause;

        void Awake()
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A barrack frame: produces the soldier of its team slot, team A or, once changed, team B.
    /// </summary>
    public class ProduceSoldierFrame : MonoBehaviour
    {
        public int m_Index;
        private bool m_TeamB;

        public void ChangePlayerSoldier(bool flag)
        {
            m_TeamB = !m_TeamB;
        }

        /// <summary>
        /// The slot as LocalPlayer.GetBattleSoldier counts it.
        /// </summary>
        public int GetSoldierIndex()
        {
            return m_TeamB ? m_Index + 5 : m_Index;
        }
    }

    /// <summary>
    /// Pauses the battle clock, or runs it again.
    /// </summary>
    public class PauseButton : MonoBehaviour
    {
        private bool m_Paused;

        public void ClickSelf()
        {
            m_Paused = !m_Paused;
            Time.timeScale = m_Paused ? 0f : 1f;
        }
    }

    /// <summary>
    /// The battle: ends with the winning side.
    /// </summary>
    public class FightMain : MonoBehaviour
    {
        public static FightMain Instance;

        public bool isEnd;
        public bool leftWin;

        void Awake()
        {
            Instance = this;
        }

        public void OnEnd(bool leftWin)
        {
            isEnd = true;
            this.leftWin = leftWin;
            Time.timeScale = 1f;
        }
    }
}
