using UnityEngine;

namespace MainObj
{
    /// <summary>
    /// The script that Unity attaches to the main object: it creates the game app and forwards
    /// Unity's Start, Update and OnGUI to it.
    /// </summary>
    public class GameMain : MonoBehaviour
    {
        private GameApp m_GameApp = null;

        public void Start()
        {
            m_GameApp = new MainApp();
            m_GameApp.OnStart();
        }

        public void Update()
        {
            m_GameApp.OnUpdate();
        }

        public void OnGUI()
        {
            m_GameApp.OnGUI();
        }
    }

    class MainApp : GameApp
    {
    }
}
