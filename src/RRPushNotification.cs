/*
 * Registers an iOS device for remote notifications. Once Unity reports a device token, it posts
 * the token in encrypted hex form, with APP_NAME, to SERVER_URL. Update polls for the token each
 * frame until it has been sent once, and StartJob does the upload as a coroutine that only logs
 * the result.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class RRPushNotification : MonoBehaviour
{
		public static string APP_NAME = string.Empty;
		
		private bool tokenSent = false;

		public static string SERVER_URL = "http://push.example/push_notification_ios/save_token.php";

		void Start () {
				DontDestroyOnLoad (gameObject);
				NotificationServices.RegisterForRemoteNotificationTypes (RemoteNotificationType.Alert | RemoteNotificationType.Badge | RemoteNotificationType.Sound);
		}

		IEnumerator StartJob(WWWForm form)
		{
				WWW download = new WWW(SERVER_URL, form);
				yield return download;
				
				if (download.error != null) { 
						Debug.Log("Registering 3rd party server failed! " + download.error);
				}
				else{
						Debug.Log ("Device registered to 3rd party server successfully!");
				}
		}

		public static string SimpleTripleDes(string Data) {
				Byte[] Key = System.Text.ASCIIEncoding.ASCII.GetBytes("REPLACE_WITH_24_CHAR_KEY");
				Byte[] IV = System.Text.ASCIIEncoding.ASCII.GetBytes("IV8CHARS");
				Byte[] Message = System.Text.ASCIIEncoding.ASCII.GetBytes(Data);
				
				Byte[] Ret = new Byte[0];
				TripleDES Tdes = TripleDES.Create();
				Tdes.IV = IV;
				Tdes.Key = Key;
				Tdes.Mode = CipherMode.CBC;
				Tdes.Padding = PaddingMode.Zeros;
				ICryptoTransform Crypt = Tdes.CreateEncryptor();
				// Zero padding fills the message up to a multiple of the 8-byte block; for
				// example, a 64-character hex string gives 64 encrypted bytes.
				Ret = Crypt.TransformFinalBlock(Message, 0, Message.Length);
				Crypt.Dispose();
				Tdes.Dispose();
				return ByteArrayToString(Ret);
		}
		
		// Convert a byte array to string
		public static string ByteArrayToString(byte[] ba) {
				string hex = BitConverter.ToString(ba);
				// BitConverter gives pairs such as 0A-FF, and dropping the dashes yields 0AFF.
				return hex.Replace("-","");
		}
		
		void Update () {
				if (!tokenSent) {
						byte[] token = NotificationServices.deviceToken;
						if (token != null) {
								WWWForm form = new WWWForm ();
								// The token is hex-encoded, encrypted, then hex-encoded again: a
								// 32-byte token becomes 64 characters, then 64 encrypted bytes,
								// and finally 128 characters.
								form.AddField ("token", SimpleTripleDes (ByteArrayToString (token)));
								form.AddField ("app_name", APP_NAME);
								StartCoroutine (StartJob (form));
								// Set right after the upload starts, so a failed upload is not
								// retried.
								tokenSent = true;
						}
				}
		}
}
