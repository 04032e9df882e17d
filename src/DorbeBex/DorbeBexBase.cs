/*
 * Abstract MonoBehaviour base for plugin components; IsImplemented reports true unless a subclass
 * overrides it.
 */
using UnityEngine;


namespace DorbeBex
{
    public abstract class DorbeBexBase : MonoBehaviour
    {
        public virtual bool IsImplemented()
        {
            return true;
        }


        protected void EmptyMethod()
        {
        }
    } // class DorbeBexBase : MonoBehaviour
} // namespace DorbeBex
