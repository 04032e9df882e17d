/*
 * Keeps one persistent DorbeBexs and, in Awake, creates a child GameObject for each plugin,
 * choosing each plugin class by platform. Android gets RRTwitterAndroid and RRIAPHandler, Windows
 * Store players get RRScreenWindowsApp, and other platforms get the base RRTwitter, RRScreen and
 * RRIAP. Other code reaches the plugins through GetInstance and the three properties, which stay
 * null until that Awake has run.
 */
using UnityEngine;

namespace DorbeBex
{
    public class DorbeBexs : MonoBehaviour
    {
        private static DorbeBexs m_instance = null;

        private RRTwitter m_twitter = null;
        private RRScreen m_screen = null;
        private RRIAP m_iap = null;


        public RRTwitter Twitter
        {
            get { return m_twitter; }
        }

        public RRScreen Screen
        {
            get { return m_screen; }
        }

        public RRIAP IAP
        {
            get { return m_iap; }
        }
        

        /// <summary>
        /// Null until the first DorbeBexs runs Awake, so scripts calling it earlier get null.
        /// </summary>
        public static DorbeBexs GetInstance()
        {
            return m_instance;
        }


        private void Awake()
        {
            if (m_instance == null)
            {
                m_instance = this;
                DontDestroyOnLoad(this);
            }
            else
            {
                Debug.LogError("Second instance of DorbeBexs found.");
                Destroy(this.gameObject);
            }

            // Android has its own Twitter and store; a Windows Store app window can be resized.
            RuntimePlatform platform = Application.platform;
            bool android = platform == RuntimePlatform.Android;
            bool windowsStoreApp = platform == RuntimePlatform.MetroPlayerX86 || platform == RuntimePlatform.MetroPlayerX64 ||
                                   platform == RuntimePlatform.MetroPlayerARM;

            m_twitter = (android ? AddPlugin<RRTwitterAndroid>() : AddPlugin<RRTwitter>()) as RRTwitter;
            m_screen  = (windowsStoreApp ? AddPlugin<RRScreenWindowsApp>() : AddPlugin<RRScreen>()) as RRScreen;
            m_iap     = (android ? AddPlugin<RRIAPHandler>() : AddPlugin<RRIAP>()) as RRIAP;
        }

        
        /// <summary>
        /// Each call makes a new child named after the full type name, e.g. "DorbeBex.RRScreen", so
        /// Awake leaves three children under this object.
        /// </summary>
        private Component AddPlugin<T>()
        {
            GameObject go = new GameObject(typeof(T).ToString());

            //Keep configuration GameObjects in order
            go.transform.parent = this.transform;

            return go.AddComponent(typeof(T));
        }
    }
}
