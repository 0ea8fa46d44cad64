using UnityEngine;

namespace LuaFramework.Manager
{
    /// <summary>
    /// Changes the game scene. Scene names are the GameScene constants.
    /// </summary>
    public class SceneManager : View
    {
        private string m_NextScene;

        public string CurScene { get; private set; }

        /// <summary>
        /// The game starts in the login scene.
        /// </summary>
        public void OnInit()
        {
            ChangeSceneWithAnim(GameScene.Login);
        }

        /// <summary>
        /// Loads the scene chosen by ChangeSceneWithAnim.
        /// </summary>
        public void LoadScene()
        {
            CurScene = m_NextScene;
            Application.LoadLevel(m_NextScene);
        }

        /// <summary>
        /// args[0] is the scene name. No transition art ships, so the scene loads straight away.
        /// </summary>
        public void ChangeSceneWithAnim(params object[] args)
        {
            m_NextScene = args[0].ToString();
            LoadScene();
        }
    }
}
