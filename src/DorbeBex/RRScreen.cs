/*
 * Polls the screen size once per frame in LateUpdate. When the width or height differs from the
 * last seen value, it runs the virtual OnScreenResizeImpl hook and then the OnScreenResize
 * delegate. Subclasses use the hook to set m_isScreenError, which IsScreenError exposes.
 */
using UnityEngine;


namespace DorbeBex
{
    public class RRScreen : DorbeBexBase
    {
        public bool IsScreenError
        {
            get { return m_isScreenError; }
        }

        public virtual bool CanScreenResize
        {
            get { return false; }
        }


        /// <summary>
        /// Seeds the last size so that the first LateUpdate fires only on a real change.
        /// </summary>
        protected virtual void Awake()
        {
            m_lastWidth = Screen.width;
            m_lastHeight = Screen.height;
        }


        protected virtual void OnScreenResizeImpl()
        {
        }


        private void LateUpdate()
        {
            bool smth_changed = false;

            if (Screen.height != m_lastHeight)
            {
                m_lastHeight = Screen.height;
                smth_changed = true;
            }

            if (Screen.width != m_lastWidth)
            {
                m_lastWidth = Screen.width;
                smth_changed = true;
            }

            // Both axes are compared before anything fires, so a change of width and height
            // together fires once.
            if (smth_changed)
            {
                OnScreenResizeImpl();

                if (OnScreenResize != null)
                {
                    OnScreenResize();
                }
            } // if (smth_changed)
        }


        private int m_lastWidth;
        private int m_lastHeight;

        protected bool m_isScreenError = false;


        public System.Action OnScreenResize;
    }
} // namespace DorbeBex
