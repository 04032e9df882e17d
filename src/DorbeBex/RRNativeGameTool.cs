/*
 * Wraps Google Play Game Services sign-in, leaderboards and achievements from Prime31's
 * PlayGameServices behind a lazily created singleton. Login starts authentication. The result
 * comes back through GPGManager events wired in Start and is turned into the static loggedInEvent
 * or logInFailedEvent. Each leaderboard and achievement call checks isSignedIn first; when the
 * player is signed out it raises notAuthenticatedEvent instead of calling the service. Results of
 * score and unlock submissions are only logged, so callers get no notice of them.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;

namespace DorbeBex
{
		public class RRNativeGameTool : MonoBehaviour
		{
				private static RRNativeGameTool sInstance = null;
				
				public static event Action loggedInEvent;
				public static event Action logInFailedEvent;
				public static event Action notAvailableEvent;
				public static event Action notAuthenticatedEvent;

				public static RRNativeGameTool Instance {
						get {
								if (sInstance == null) {
										GameObject obj = new GameObject ("RRNativeGameTool");
										sInstance = obj.AddComponent<RRNativeGameTool> ();
								}
								return sInstance;
						}
				}


				public void Login ()
				{
						PlayGameServices.setWelcomeBackToastSettings (GPGToastPlacement.Top, 50);
						PlayGameServices.setAchievementToastSettings (GPGToastPlacement.Top, 50);
						// Success reaches loggedInEvent through authenticationSucceededEvent and
						// playerAuthenticated; failure reaches logInFailedEvent the same way.
						PlayGameServices.authenticate ();
				}


				public void ShowLeaderboard (string id)
				{
						// Signed-out callers get notAuthenticatedEvent; if nothing listens, the
						// call does nothing.
						if (PlayGameServices.isSignedIn ()) {
								PlayGameServices.showLeaderboard (id);
						} else if (notAuthenticatedEvent != null) {
								notAuthenticatedEvent ();
						}

				}


				public void ReportLeaderboardScore (long score, string id)
				{
						if (PlayGameServices.isSignedIn ()) {
								// The plugin takes the arguments in the opposite order to this
								// method: id first, then score.
								PlayGameServices.submitScore (id, score);
						} else if (notAuthenticatedEvent != null) {
								notAuthenticatedEvent ();
						}
				}


				public void ResetAchievements ()
				{
						// No reset is attempted; listeners are only told that the feature is not
						// available.
						if (notAvailableEvent != null) {
								notAvailableEvent ();
						}
				}
	
				public void ReportAchievements (string id)
				{
						Debug.Log ("ReportAchievements: " + id);
						if (PlayGameServices.isSignedIn ()) {
								PlayGameServices.unlockAchievement (id, true);
						} else if (notAuthenticatedEvent != null) {
								notAuthenticatedEvent ();
						}                                          
				}


				public void ShowAchievements ()
				{
						if (PlayGameServices.isSignedIn ()) {
								PlayGameServices.showAchievements ();
						} else if (notAuthenticatedEvent != null) {
								notAuthenticatedEvent ();
						}
				}



				#region Unity life cycle

				void Start ()
				{
						// Both the DontDestroyOnLoad call and all GPGManager handlers are set up
						// in Start, not Awake, so callbacks raised before the first frame are
						// missed.
						DontDestroyOnLoad (gameObject);
						GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
						GPGManager.authenticationFailedEvent += authenticationFailedEvent;
						GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;

						GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
						GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;

						GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
						GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;

				}



				#endregion

				#region private
				private void playerAuthenticated ()
				{
						Debug.Log ("playerAuthenticated");

						if (loggedInEvent != null) {
								loggedInEvent ();
						}
				}


				private void playerFailedToAuthenticate (string error)
				{
						Debug.Log ("playerFailedToAuthenticate: " + error);
						if (logInFailedEvent != null) {
								logInFailedEvent ();
						}
				}


				private void reportScoreFailed (string error)
				{
						Debug.Log ("reportScoreFailed: -->> " + error);
				}


				private void reportScoreFinished (string info)
				{
						Debug.Log ("reportScoreFinished: --->> " + info);
				}


				private void reportAchievementFinished (string identifier)
				{
						Debug.Log ("reportAchievementFinishedEvent: " + identifier);
				}


				private void reportAchievementFailed (string error)
				{
						Debug.Log ("reportAchievementFailedEvent: " + error);
				}


		#endregion 

		#region Event handlers
				private void authenticationSucceededEvent (string param)
				{
						Debug.Log ("authenticationSucceededEvent: " + param);
						// Forwards to playerAuthenticated, which raises loggedInEvent; param is
						// only logged.
						playerAuthenticated ();
				}


				private void authenticationFailedEvent (string error)
				{
						Debug.Log ("authenticationFailedEvent: " + error);
						// The error text is logged, but logInFailedEvent carries no arguments.
						playerFailedToAuthenticate (error);
				}


				private void licenseCheckFailedEvent ()
				{
						// A failed license check is only logged and raises none of this class's
						// events.
						Debug.Log ("licenseCheckFailedEvent");
				}


				private void unlockAchievementFailedEvent (string achievementId, string error)
				{
						Debug.Log ("unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
				}


				private void unlockAchievementSucceededEvent (string achievementId, bool newlyUnlocked)
				{
						Debug.Log ("unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
				}


				private void submitScoreFailedEvent (string leaderboardId, string error)
				{
						Debug.Log ("submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
				}


				private void submitScoreSucceededEvent (string leaderboardId, Dictionary<string,object> scoreReport)
				{
						Debug.Log ("submitScoreSucceededEvent");
						// The score report is only logged; no event reaches callers.
						Prime31.Utils.logObject (scoreReport);
				}

				#endregion
			
		}
}
