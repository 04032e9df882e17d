/*
 * Shares text posts and images to Facebook, Twitter or email through Prime31's Android plugins,
 * and logs the user in first when needed. SharePost and ShareImage record the pending request in
 * socialType, shareType, socialMessage and imagePath. They then either post at once or start a
 * login, and the login callbacks later read shareType to finish the same post. Facebook logins
 * resume a share only when one of these methods set isLogging, and the permissions check in
 * onFacebookPermissionHandler runs first. Outcomes end in socialSharedEvent or
 * socialSharedFailEvent, tagged with the network; cancelled Twitter logins and cancelled emails
 * raise neither.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Prime31;


namespace DorbeBex
{

		public class RRSocialSharing : MonoBehaviour
		{
		        private static RRSocialSharing sInstance = null;
				
				public static event Action<eSocialType> socialSharedEvent;
				public static event Action<eSocialType,string> socialSharedFailEvent;

				private bool hasInititalized = false;
				private eSocialType socialType;
				private eSharingType shareType;
				/// <summary>
				/// Keys are eSocialMessageKeys names as strings; a missing entry reads as null
				/// through the Hashtable indexer.
				/// </summary>
				private Hashtable socialMessage;
				/// <summary>
				/// Set when a share starts a Facebook login and cleared in
				/// onFacebookPermissionHandler; sessionOpenedEvent ignores sessions that open while
				/// it is false.
				/// </summary>
				private bool isLogging = false;
				private string twAPIKey = string.Empty;
				private string twSecretKey = string.Empty;
				private string twitterMessage = string.Empty;
				//Initialize
				#region INITIALIZE
				
				public static RRSocialSharing Instance
				{
						get {
								if (sInstance == null) {
										GameObject obj = new GameObject ("RRSocialSharing");
									    sInstance = obj.AddComponent<RRSocialSharing> ();
								}
								return sInstance;
						}
				}
				
				public bool HasInitialized
				{
						get{
								return (hasInititalized);
						}
				}
				
				
				public void InitializeSocialSharing(string twitterKey,string twitterSecret){
						UnityEngine.Debug.Log("Make sure you added proper facebook id at plist! or Manifest for Android!");
						twAPIKey = twitterKey;
						twSecretKey = twitterSecret;
						
						FacebookAndroid.init (true);
						TwitterAndroid.init (twitterKey, twitterSecret, "twitterplugin");
						
						// Set only here; nothing in this class checks it before sharing.
						hasInititalized = true;
				}
				
				#endregion INITIALIZE
				
				//Main methods
				#region Methods

				public void ResetShareType(){
						// With None, a later Twitter login or Facebook permission callback
						// finishes no pending share.
						shareType = eSharingType.None;
				}

				public void SharePost(Hashtable data,eSocialType type) {
						socialType = type;
						socialMessage = data;
						shareType = eSharingType.SharingPost;

						// With a valid Facebook session the post goes out at once; otherwise it
						// waits for sessionOpenedEvent and then onFacebookPermissionHandler.
						if (socialType == eSocialType.Facebook) {
								if(FacebookAndroid.isSessionValid()){
										PostFacebookMeesage();
								}else{
										isLogging = true;
										string[] permissions = {"email"};
										FacebookAndroid.loginWithReadPermissions (permissions);
								}
						}else if(socialType == eSocialType.Twitter){
								if(TwitterAndroid.isLoggedIn()){
										PostTwitterMessage();
								}else{
										// After the dialog, loginSucceeded posts the message
										// because shareType is SharingPost.
										TwitterAndroid.showLoginDialog (false);
								}
				
						}else if(socialType == eSocialType.Email){
								// Email needs no login; the result arrives in
								// mailComposerFinished.
								EtceteraAndroid.showEmailComposer("", socialMessage[eSocialMessageKeys.EmailSubject.ToString()] as string, socialMessage[eSocialMessageKeys.EmailBody.ToString()] as string, true);
						}
				}

				public void ShareImage(string imagepath,Hashtable message,eSocialType type){
						socialType = type;
						// Stored before branching, so HasScreenshot, the deferred post after login
						// and the email attachment all use this path.
						imagePath = imagepath;
						shareType = eSharingType.SharingIamge;
						socialMessage = message;

						if (socialType == eSocialType.Facebook) {
								if(FacebookAndroid.isSessionValid()){
										PostImageAtFacebook();
								}else{
										isLogging = true;
										string[] permissions = {"email"};
										FacebookAndroid.loginWithReadPermissions (permissions);
								}
						}else if(socialType == eSocialType.Twitter){
								if(TwitterAndroid.isLoggedIn()){
										PostImageAtTwitter();
								}else{
										TwitterAndroid.showLoginDialog (false);
								}
						}else if(socialType == eSocialType.Email){
								// The email path attaches imagePath without the HasScreenshot
								// check used by the Facebook and Twitter paths.
								EtceteraAndroid.showEmailComposer("", socialMessage[eSocialMessageKeys.EmailSubject.ToString()] as string, socialMessage[eSocialMessageKeys.EmailBody.ToString()] as string, true, imagePath);
						}
				}

				private void PostFacebookMeesage(){
						// All five keys must be present. For example, a message without
						// ImageCaption raises the fail event below and opens no dialog.
						if( socialMessage != null && 
						   socialMessage.ContainsKey( eSocialMessageKeys.Message.ToString() ) &&
						   socialMessage.ContainsKey( eSocialMessageKeys.Link.ToString()) &&
						   socialMessage.ContainsKey( eSocialMessageKeys.LinkName.ToString()) &&
						   socialMessage.ContainsKey( eSocialMessageKeys.ImageLink.ToString()) &&
						   socialMessage.ContainsKey( eSocialMessageKeys.ImageCaption.ToString())
						   ){

								var feedParams = new Dictionary<string,object> {
										{ "link", socialMessage[eSocialMessageKeys.Link.ToString()] as string },
										{ "name", socialMessage[eSocialMessageKeys.LinkName.ToString()] as string },
										{ "picture", socialMessage[eSocialMessageKeys.ImageLink.ToString()] as string },
										{ "caption", socialMessage[eSocialMessageKeys.ImageCaption.ToString()] as string },
										{ "description", socialMessage[eSocialMessageKeys.Message.ToString()] as string }
								};
								
								// The result arrives through dialogCompletedWithUrlEvent or
								// dialogFailedEvent.
								FacebookAndroid.showFacebookShareDialog( feedParams );
						}else if(socialSharedFailEvent != null){
								socialSharedFailEvent(eSocialType.Facebook,"the post needs Message, Link, LinkName, ImageLink and ImageCaption");
						}
				}

				private void PostTwitterMessage(){
						// When socialMessage is null, nothing is posted and no event is raised.
						// Otherwise success or failure comes from requestDidFinishEvent or
						// requestDidFailEvent.
						if( socialMessage != null ) {
								TwitterAndroid.postStatusUpdate(socialMessage[eSocialMessageKeys.Message.ToString()] as string);
						}
				}
				private string imagePath = string.Empty;
				private bool HasScreenshot(eSocialType type){
						// A missing file is logged and reported as a failure for the given
						// network, and the caller returns without posting.
						if(!File.Exists(imagePath)){
								UnityEngine.Debug.LogError("there is no screenshot avaialable at path: " + imagePath);
								if(socialSharedFailEvent != null){
										socialSharedFailEvent(type,"there is no screenshot avaialable at path: " + imagePath);
								}
								return false;
						}
						return true;
				}
				private void PostImageAtFacebook(){
						//FaceBook

						if(!HasScreenshot(eSocialType.Facebook)){
								return;
						}
						// Reads the whole file into memory; the result comes back in
						// onFacebookPostHandler.
						Facebook.instance.postImage(File.ReadAllBytes(imagePath), socialMessage[eSocialMessageKeys.Message.ToString()] as string, onFacebookPostHandler);
				}
				private void PostImageAtTwitter(){
						if(!HasScreenshot(eSocialType.Twitter)){
								return;
						}
						// The result is reported through requestDidFinishEvent or
						// requestDidFailEvent, as for text posts.
						TwitterAndroid.postStatusUpdate(socialMessage[eSocialMessageKeys.Message.ToString()] as string, File.ReadAllBytes(imagePath));
				}
				#endregion Methods


				//Lifecycle
				#region Unity lifecycle
				
				void Awake () {
						DontDestroyOnLoad (gameObject);		
				}
				
				void Start () {
						// Handlers are attached in Start; Awake only keeps the object across
						// scenes.
						FacebookManager.sessionOpenedEvent 								+= sessionOpenedEvent;
						FacebookManager.loginFailedEvent 										+= loginFailedEvent;
						FacebookManager.reauthorizationFailedEvent 				+= reauthorizationFailedEvent;
						FacebookManager.reauthorizationSucceededEvent 		+= reauthorizationSucceededEvent;
						FacebookManager.dialogCompletedWithUrlEvent 				+= dialogCompletedWithUrlEvent;
						FacebookManager.dialogFailedEvent 										+= dialogFailedEvent;
						
						TwitterManager.loginSucceededEvent 										+= loginSucceeded;
						TwitterManager.loginFailedEvent 												+= loginFailed;
						TwitterManager.requestDidFinishEvent 									+= requestDidFinishEvent;
						TwitterManager.requestDidFailEvent 										+= requestDidFailEvent;

						EtceteraAndroidManager.mailComposerFinishedEvent 					+= mailComposerFinished;
				}
			
				#endregion
				
				#region FaceBook Callback
				
				private void onFacebookPostHandler(string error, object result)
				{
						// A non-null error means failure, and its text is passed on; otherwise the
						// image post counts as shared.
						if (error != null) {
								Debug.LogError (error);
								if(socialSharedFailEvent != null){
										socialSharedFailEvent(eSocialType.Facebook,error);
								}
						} else {
							Prime31.Utils.logObject (result);
								if(socialSharedEvent != null){
										socialSharedEvent(eSocialType.Facebook);
								}

						}
				}
				
				private void onFacebookPermissionHandler(string error, object result)
				{
						isLogging = false;
						if (error != null) {
								Debug.LogError (error);
								if(socialSharedFailEvent != null){
										socialSharedFailEvent(eSocialType.Facebook,error);
								}
						} else {
							Prime31.Utils.logObject (result);
								// Resumes the pending share recorded by SharePost or ShareImage;
								// with None, nothing is posted.
								switch (shareType) {
										case eSharingType.SharingPost:
												PostFacebookMeesage();
												break;
										case eSharingType.SharingIamge:
												PostImageAtFacebook();
												break;
								}
						}
				}
				
				
				void sessionOpenedEvent ()
				{
						Debug.Log ("Successfully logged in to Facebook");
						// Without isLogging, a session opened elsewhere does not trigger a post.
						if (isLogging) {
								Facebook.instance.getSessionPermissionsOnServer (onFacebookPermissionHandler);
						}
				}
				
				
				void loginFailedEvent (P31Error error)
				{
						Debug.Log ("Facebook login failed: " + error);
						if(socialSharedFailEvent != null){
								// Passes the P31Error message text, not the whole error.
								socialSharedFailEvent(eSocialType.Facebook,error.message);
						}
				}
				
				
				void reauthorizationSucceededEvent ()
				{
						Debug.Log ("reauthorizationSucceededEvent");
				}
				
				void reauthorizationFailedEvent (P31Error error)
				{
						Debug.Log ("reauthorizationFailedEvent: " + error);
						if(socialSharedFailEvent != null){
								socialSharedFailEvent(eSocialType.Facebook,error.message);
						}
				}
				
				
				void dialogCompletedWithUrlEvent (string url)
				{
						Debug.Log ("dialogCompletedWithUrlEvent: " + url);
						if(socialSharedEvent != null){
								socialSharedEvent(eSocialType.Facebook);
						}
				}
				
				
				void dialogFailedEvent (P31Error error)
				{
						Debug.Log ("dialogFailedEvent: " + error);
						if(socialSharedFailEvent != null){
								socialSharedFailEvent(eSocialType.Facebook,error.message);
						}
				}
				
				#endregion
				
				#region Twitter Callback
		        void loginSucceeded (string username)
				{
						Debug.Log ("Successfully logged in to Twitter: " + username);
						// Unlike Facebook, Twitter has no pending flag. Any successful Twitter
						// login therefore repeats the last kind of share unless ResetShareType was
						// called.
						switch (shareType) {
								case eSharingType.SharingPost:
										PostTwitterMessage();
										break;
								case eSharingType.SharingIamge:
										PostImageAtTwitter();
										break;
						}
				}
				
				
				void loginFailed (string error)
				{
						Debug.Log ("Twitter login failed: " + error);
						// Empty errors, and the text cancelled in any letter case, raise no fail
						// event.
						if(socialSharedFailEvent != null && !string.IsNullOrEmpty(error.ToString()) && error.ToString().ToLower() != "cancelled"){
								socialSharedFailEvent(eSocialType.Twitter,error);
						}

				}


				void requestDidFailEvent (string error)
				{
						Debug.Log ("requestDidFailEvent: " + error);
						if(socialSharedFailEvent != null){
								socialSharedFailEvent(eSocialType.Twitter,error);
						}
				}
			
				void requestDidFinishEvent (object result)
				{
						if( result != null ) {
								Debug.Log ("requestDidFinishEvent");
								Prime31.Utils.logObject( result );
						}	

						// Any finished request counts as a Twitter share, whatever result holds.
						if(socialSharedEvent != null){
								socialSharedEvent(eSocialType.Twitter);
						}

				}
		
				#endregion Twitter Callback
            private void mailComposerFinished( string result )
            {
                Debug.Log( "mailComposerFinished : " + result );
								// Only the exact string Sent counts as success; cancelled in any
								// letter case, or an empty result, raises nothing.
								if(result == "Sent"){
										if(socialSharedEvent != null){
												socialSharedEvent(eSocialType.Email);
										}
								}else{
										if(socialSharedFailEvent != null && !string.IsNullOrEmpty(result) && result.ToLower() != "cancelled"){
												socialSharedFailEvent(eSocialType.Email,result);
										}             
								}


            }

		
		}

}
