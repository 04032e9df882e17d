// Stand-in for Prime31's shared plug-in classes: AbstractManager (each plug-in's manager, on a
// GameObject named after its type and kept across loads, so the native side reaches it by name with
// SendMessage), MonoBehaviourGUI (the test screens' columns), Utils and P31Error. Not the plug-in.
using System;
using LitJson;
using UnityEngine;

namespace Prime31
{
    public class AbstractManager : MonoBehaviour
    {
        public static void initialize(Type type)
        {
            if (GameObject.Find(type.ToString()) != null)
                return;

            GameObject managerObject = new GameObject(type.ToString());
            managerObject.AddComponent(type);
            DontDestroyOnLoad(managerObject);
        }

        // The manager of that type, created when missing. The stand-ins keep the device's side of
        // each service on it, so an empty scene is a new device.
        internal static T instance<T>() where T : AbstractManager
        {
            initialize(typeof(T));
            return GameObject.Find(typeof(T).ToString()).GetComponent<T>();
        }
    }

    // There is no renderer: the columns only number the buttons drawn into them.
    public class MonoBehaviourGUI : MonoBehaviour
    {
        protected int column;

        protected void beginColumn()
        {
            column = 1;
        }

        protected void endColumn(bool hasSecondColumn = false)
        {
            if (hasSecondColumn)
                column++;
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(JsonMapper.ToJson(obj));
        }
    }

    public class P31Error
    {
        public string message;

        public override string ToString()
        {
            return message;
        }
    }
}
