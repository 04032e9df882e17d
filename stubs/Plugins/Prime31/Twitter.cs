// Stand-in for Prime31's Twitter plug-in (TwitterAndroid, TwitterManager): a sign-in service where
// the login dialog signs in the device's user for an app initialised with its key and secret, and a
// status is posted or a request answered only while signed in. Not the plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class TwitterAndroid
    {
        private static TwitterManager service
        {
            get { return AbstractManager.instance<TwitterManager>(); }
        }

        public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
        {
            service.m_initialized = !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(consumerSecret);
        }

        public static bool isLoggedIn()
        {
            return service.m_username != null;
        }

        public static void showLoginDialog(bool useExternalBrowserForAuthentication)
        {
            if (service.m_initialized)
                service.loginSucceeded(Environment.UserName);
            else
                service.loginFailed("Twitter is not initialised with a consumer key and secret");
        }

        public static void logout()
        {
            service.m_username = null;
        }

        // A signed-in request answers with what the service holds for the user: the user's name and
        // the statuses the user has posted.
        public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
        {
            if (!isLoggedIn())
            {
                service.requestDidFail("The user is not logged in");
                return;
            }
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["screen_name"] = service.m_username;
            result["statuses"] = service.tweets.FindAll(tweet => (string)tweet["user"] == service.m_username);
            service.requestDidFinish(result);
        }

        public static void postStatusUpdate(string status)
        {
            postStatusUpdate(status, null);
        }

        public static void postStatusUpdate(string status, byte[] image)
        {
            if (!isLoggedIn())
            {
                service.requestDidFail("The user is not logged in");
                return;
            }
            Dictionary<string, object> tweet = new Dictionary<string, object>();
            tweet["text"] = status;
            tweet["user"] = service.m_username;
            if (image != null)
                tweet["media_bytes"] = image.Length;
            service.tweets.Add(tweet);
            service.requestDidFinish(tweet);
        }
    }

    public class TwitterManager : AbstractManager
    {
        public static event Action<string> loginSucceededEvent;
        public static event Action<string> loginFailedEvent;
        public static event Action<object> requestDidFinishEvent;
        public static event Action<string> requestDidFailEvent;

        // The service's side for this user.
        internal bool m_initialized;
        internal string m_username;
        public readonly List<Dictionary<string, object>> tweets = new List<Dictionary<string, object>>();

        public void loginSucceeded(string username)
        {
            m_username = username;
            if (loginSucceededEvent != null)
                loginSucceededEvent(username);
        }

        public void loginFailed(string error)
        {
            if (loginFailedEvent != null)
                loginFailedEvent(error);
        }

        public void requestDidFinish(object result)
        {
            if (requestDidFinishEvent != null)
                requestDidFinishEvent(result);
        }

        public void requestDidFail(string error)
        {
            if (requestDidFailEvent != null)
                requestDidFailEvent(error);
        }
    }
}
