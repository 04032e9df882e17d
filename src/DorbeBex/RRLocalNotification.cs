/*
 * Schedules and cancels Android local notifications through Prime31's EtceteraAndroid, and hands
 * received ones back to the game as a Hashtable via onLocalNotificationReceivedEvent. The
 * singleton is created on demand; Awake keeps it across scenes and subscribes to the plugin's
 * received event.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using Prime31;

namespace DorbeBex
{
		public class RRLocalNotification : MonoBehaviour
		{

				private static RRLocalNotification sInstance = null;
				
				public static event Action<Hashtable> onLocalNotificationReceivedEvent;

				public bool autoScheduling = true;
		
				public static RRLocalNotification Instance {
						get {
								if (sInstance == null) {
										GameObject obj = new GameObject ("RRLocalNotification");
										sInstance = obj.AddComponent<RRLocalNotification> ();
								}
								return sInstance;
						}
				}


				public void ScheduleAfterSeconds (int secondsFromNow, string text, string action, Hashtable userData)
				{
						// userData travels as a JSON string and is parsed back into a Hashtable in
						// notificationReceivedEvent.
						EtceteraAndroid.scheduleNotification (secondsFromNow, action, text, JsonMapper.ToJson (userData));
				}


				public void ScheduleAfterHrs (int hrsFromNow, string text, string action, Hashtable userData)
				{
						// Converts hours to seconds; for example, 2 hours become 7200.
						ScheduleAfterSeconds (hrsFromNow * 60 * 60, text, action, userData);
				}


				public void ScheduleAfterDays (int daysFromNow, string text, string action, Hashtable userData)
				{
						// Converts days to seconds in int arithmetic; for example, 3 days become
						// 259200.
						ScheduleAfterSeconds (daysFromNow * 24 * 60 * 60, text, action, userData);
				}


				public void CancelAllNotification ()
				{
						EtceteraAndroid.cancelAllNotifications ();
				}

				void Awake ()
				{
						DontDestroyOnLoad (gameObject);		
						EtceteraAndroidManager.notificationReceivedEvent += notificationReceivedEvent;
				}

				private void notificationReceivedEvent (string extraData)
				{
						Debug.Log ("notificationReceivedEvent: " + extraData);
						if (onLocalNotificationReceivedEvent != null) {
								onLocalNotificationReceivedEvent (extraData.hashtableFromJson ());
						}
				}
		
				private void OnApplicationPause (bool pauseStatus)
				{
						if (!pauseStatus) {
								// On resume the plugin is asked to check for notifications, which
								// can lead to notificationReceivedEvent.
								EtceteraAndroid.checkForNotifications ();
						}
						Debug.Log ("pauseStatus: " + pauseStatus);

				}

		}
}
