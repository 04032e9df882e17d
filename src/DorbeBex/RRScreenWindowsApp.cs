/*
 * Shows an overlay prefab and flags a screen error while the window is narrower than 0.70 width
 * per height. It checks once at Awake and again on every size change that the base class reports.
 */
using UnityEngine;


namespace DorbeBex
{
    public class RRScreenWindowsApp : RRScreen
    {
        public override bool CanScreenResize
        {
            get { return true; }
        }


        protected override void Awake()
        {
            base.Awake();

            m_screenOverlay = CreateOverlay();

            // Applies the check once here, because LateUpdate fires only on a later change.
            OnScreenResizeImpl();
        }


        protected override void OnScreenResizeImpl()
        {
            // Float division avoids integer truncation. For example, 600x1000 gives 0.6 and shows
            // the overlay, while 700x1000 gives exactly 0.70 and hides it.
            if ((float)Screen.width / Screen.height < c_invalidRatio)
            {
                m_screenOverlay.SetActive(true);
                m_isScreenError = true;
            }
            else
            {
                m_screenOverlay.SetActive(false);
                m_isScreenError = false;
            }
        }


        private GameObject CreateOverlay()
        {
            GameObject overlay = Instantiate(Resources.Load<GameObject>(c_overlayPrefabPath)) as GameObject;
            overlay.transform.parent = this.transform;
            return overlay;
        }


        private const float c_invalidRatio = 0.70f;
        private const string c_overlayPrefabPath = "Prefabs/ScreenOverlay_1280";
        
        
        private GameObject m_screenOverlay;
    }
}
