using Prime31;


namespace DorbeBex
{
    /// <summary>
    /// Twitter on Android, over Prime31's TwitterAndroid. The answers come back through
    /// TwitterManager's events and are raised as this plugin's events.
    /// </summary>
    public class RRTwitterAndroid : RRTwitter
    {
        public override void Init(string consumerKey, string consumerSecret)
        {
            TwitterAndroid.init(consumerKey, consumerSecret, "twitterplugin");
        }


        public override void Login()
        {
            TwitterAndroid.showLoginDialog(false);
        }


        public override void Logout()
        {
            TwitterAndroid.logout();
        }


        public override bool IsLoggedIn()
        {
            return TwitterAndroid.isLoggedIn();
        }


        /// <summary>
        /// Sends a GET of that API path through the plugin.
        /// </summary>
        public override void PerformGetRequest(string message)
        {
            TwitterAndroid.performRequest("get", message, null);
        }


        /// <summary>
        /// Posts the message as a status update.
        /// </summary>
        public override void PerformPostRequest(string message)
        {
            TwitterAndroid.postStatusUpdate(message);
        }


        private void Awake()
        {
            TwitterManager.loginSucceededEvent += OnLoginSucceeded;
            TwitterManager.loginFailedEvent += OnLoginFailed;
            TwitterManager.requestDidFinishEvent += OnRequestDidFinish;
            TwitterManager.requestDidFailEvent += OnRequestDidFail;
        }


        private void OnLoginSucceeded(string username)
        {
            if (LoginSuccededEvent != null)
            {
                LoginSuccededEvent(username);
            }
        }


        private void OnLoginFailed(string error)
        {
            if (LoginFailedEvent != null)
            {
                LoginFailedEvent(error);
            }
        }


        private void OnRequestDidFinish(object result)
        {
            if (RequestDidFinishEvent != null)
            {
                RequestDidFinishEvent(result);
            }
        }


        private void OnRequestDidFail(string error)
        {
            if (RequestDidFailEvent != null)
            {
                RequestDidFailEvent(error);
            }
        }
    }
}
