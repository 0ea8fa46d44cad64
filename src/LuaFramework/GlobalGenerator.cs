/*
 * On Start, creates a GameObject named "GameManager" and starts the AppFacade. This happens only
 * when no object with that name can be found, so a later Start doesn't run the start-up again.
 */
using UnityEngine;

namespace LuaFramework {
    public class GlobalGenerator : MonoBehaviour {

        void Awake() {
            
        }

        // Use this for initialization
        void Start() {
            InitGameMangager();
        }

        public void InitGameMangager() {
            string goName = "GameManager";

            GameObject go = GameObject.Find(goName);

            if (go == null)
            {
                go = new GameObject(goName);

                go.name = goName;
                
                AppFacade appFacade = AppFacade.Instance;
                
                appFacade.StartUp();
            }
        }  
    }
}
