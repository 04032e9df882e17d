// Stand-in for Prime31's Facebook plug-in (FacebookAndroid, Facebook, FacebookManager): a sign-in
// and sharing service where a login opens a session for an initialised app, a signed-out user's post
// is refused, and the share dialog records what it was given. Not the plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class FacebookAndroid
    {
        internal static FacebookManager service
        {
            get { return AbstractManager.instance<FacebookManager>(); }
        }

        /// <summary>
        /// printKeyHash is ignored and only the flag is set, during the call; the plug-in's init
        /// starts the native Facebook SDK instead.
        /// </summary>
        public static void init(bool printKeyHash)
        {
            service.m_initialized = true;
        }

        public static bool isSessionValid()
        {
            return service.m_permissions != null;
        }

        public static void loginWithReadPermissions(string[] permissions)
        {
            if (!service.m_initialized)
            {
                service.loginFailed("Facebook is not initialised");
                return;
            }
            service.m_permissions = new List<object>(permissions);
            service.sessionOpened(string.Empty);
        }

        /// <summary>
        /// No dialog is shown: the parameters are stored and the result event is raised before this
        /// call returns, whereas the plug-in opens the native share dialog and answers later
        /// through a callback.
        /// </summary>
        public static void showFacebookShareDialog(Dictionary<string, object> parameters)
        {
            service.dialogs.Add(parameters);
            if (isSessionValid())
                service.dialogCompletedWithUrl("fbconnect://success?post_id=" + service.dialogs.Count);
            else
                service.dialogFailed("The user is not logged in");
        }
    }

    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        public void getSessionPermissionsOnServer(Action<string, object> completionHandler)
        {
            List<object> permissions = FacebookAndroid.service.m_permissions;
            if (permissions == null)
                completionHandler("The session is not open", null);
            else
                completionHandler(null, permissions);
        }

        public void postImage(byte[] image, string message, Action<string, object> completionHandler)
        {
            FacebookManager service = FacebookAndroid.service;
            if (service.m_permissions == null || image == null || image.Length == 0)
            {
                completionHandler(service.m_permissions == null ? "The user is not logged in" : "The image is empty", null);
                return;
            }
            Dictionary<string, object> post = new Dictionary<string, object>();
            post["message"] = message;
            post["bytes"] = image.Length;
            service.dialogs.Add(post);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["id"] = "photo_" + service.dialogs.Count;
            completionHandler(null, result);
        }
    }

    public class FacebookManager : AbstractManager
    {
        public static event Action sessionOpenedEvent;
        public static event Action<P31Error> loginFailedEvent;
        public static event Action<P31Error> reauthorizationFailedEvent;
        public static event Action reauthorizationSucceededEvent;
        public static event Action<string> dialogCompletedWithUrlEvent;
        public static event Action<P31Error> dialogFailedEvent;

        // The service's side for this user: what each dialog and upload was given.
        internal bool m_initialized;
        internal List<object> m_permissions;
        public readonly List<Dictionary<string, object>> dialogs = new List<Dictionary<string, object>>();

        public void sessionOpened(string accessToken)
        {
            if (sessionOpenedEvent != null)
                sessionOpenedEvent();
        }

        public void loginFailed(string error)
        {
            if (loginFailedEvent != null)
                loginFailedEvent(new P31Error { message = error });
        }

        public void dialogCompletedWithUrl(string url)
        {
            if (dialogCompletedWithUrlEvent != null)
                dialogCompletedWithUrlEvent(url);
        }

        public void dialogFailed(string error)
        {
            if (dialogFailedEvent != null)
                dialogFailedEvent(new P31Error { message = error });
        }
    }
}
