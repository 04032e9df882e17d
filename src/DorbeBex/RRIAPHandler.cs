/*
 * Wraps Google Play in-app billing from the Prime31 GoogleIAB plugin behind the RRIAP interface. A
 * caller gets the singleton from Instance, calls InitializeIAP with product ids, and then calls
 * PurchaseProduct or RestoreIAP. The plugin answers later through GoogleIABManager events that are
 * hooked up in Start. Purchases of non-consumable ids are counted at once; all other ids are
 * consumed first and counted only when consumption succeeds. Each count is kept in PlayerPrefs
 * under the product id. Prices from inventory queries or a test JSON file share one productInfo
 * map, which GetFormattedPrice reads, and results are reported through both the static events and
 * the instance events.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace DorbeBex
{
		public class RRIAPHandler : RRIAP
		{
				#region INITIALIZE
				
				private static RRIAPHandler sInstance = null;
				
				public static RRIAPHandler Instance
				{
						get {
								// Prefers the IAP object held by DorbeBexs. The as cast gives null
								// when that object is not an RRIAPHandler, and the code then falls
								// through to creating a new one below.
								if (sInstance == null && DorbeBexs.GetInstance () != null) {
										sInstance = DorbeBexs.GetInstance ().IAP as RRIAPHandler;
								}
								if (sInstance == null) {
										// Creates a host GameObject on demand; Awake then marks it
										// DontDestroyOnLoad, so the singleton survives scene
										// loads.
										GameObject obj = new GameObject ("RRIAPHandler");
										sInstance = obj.AddComponent<RRIAPHandler> ();
								}
								return sInstance;
						}
				}
				
				public bool HasInitialized
				{
						get{
								// Stays false until billingSupportedEvent fires, and becomes false
								// again if billingNotSupportedEvent arrives.
								return (hasInititalized && canMakePayment);
						}
				}
				
				#endregion INITIALIZE

				public static event Action<string,int> productPurchasedEvent;
				public static event Action productPurchasedFailEvent;
				public static event Action productPurchasedCancelEvent;
				public static event Action productRestoredEvent;
				public static event Action productRestorFailedEvent;
				
				private bool hasInititalized = false;
				private string[] productIdentifiers;
				private string[] verificationURLs;
				/// <summary>
				/// Ids listed here are counted at once by FulFillIAB and are never consumed; null
				/// means every purchased id is consumed first.
				/// </summary>
				private string[] nonconsumableList;
				/// <summary>
				/// Maps product id to a formatted price string. Both inventory queries and
				/// LoadTestProducts fill it, and whichever writes last wins.
				/// </summary>
				private Dictionary<string,string> productInfo = new Dictionary<string, string>();
				private bool canMakePayment = true;
				private string base64Key = string.Empty;

				public void InitializeIAP (string[] productList, string[] urls,string[] nonConList = null,string key = "") {
						
						productIdentifiers = productList;
						verificationURLs = urls;
						nonconsumableList = nonConList;
						base64Key = key;
						
						GoogleIAB.init (base64Key);
						// The inventory answer also replays owned purchases through FulFillIAB, so
						// calling this at start-up delivers earlier purchases too.
						GoogleIAB.queryInventory (productIdentifiers);
						
				}
				
				public override void PurchaseProduct (string productIdentifier,int qty = 1) {
						// Only the id reaches the plugin; the result comes back through
						// purchaseSucceededEvent or purchaseFailedEvent.
						GoogleIAB.purchaseProduct (productIdentifier);	
				}
				
				public void RestoreIAP () {
						GoogleIAB.queryInventory (productIdentifiers);
				}
				
				public string GetFormattedPrice (string productId) {
						if (productInfo.ContainsKey (productId)) {
								return productInfo [productId];
						} 
						return string.Empty;
				}

				public override void LoadTestProducts (string filename) {
						// Expects a flat JSON object of id to price string, for example
						// {"gems":"$0.99"}; entries are merged in and overwrite existing ids.
						Dictionary<string,string> prices = JsonMapper.ToObject<Dictionary<string,string>> (File.ReadAllText (filename));
						foreach (KeyValuePair<string,string> price in prices) {
								productInfo [price.Key] = price.Value;
						}
				}

				//Unity life cycle
				#region Unity life cycle
				
				void Awake () {
						DontDestroyOnLoad (gameObject);		
				}
				
				void Start () {
						// Handlers are attached in Start, so plugin callbacks raised before this
						// component's first frame are not seen here.
						GoogleIABManager.billingSupportedEvent 					+= billingSupportedEvent;
						GoogleIABManager.billingNotSupportedEvent 			+= billingNotSupportedEvent;
						GoogleIABManager.queryInventorySucceededEvent 		+= queryInventorySucceededEvent;
						GoogleIABManager.queryInventoryFailedEvent 				+= queryInventoryFailedEvent;
						GoogleIABManager.purchaseCompleteAwaitingVerificationEvent 	+= purchaseCompleteAwaitingVerificationEvent;
						GoogleIABManager.purchaseSucceededEvent 						+= purchaseSucceededEvent;
						GoogleIABManager.purchaseFailedEvent 								+= purchaseFailedEvent;
						GoogleIABManager.consumePurchaseSucceededEvent 	+= consumePurchaseSucceededEvent;
						GoogleIABManager.consumePurchaseFailedEvent 		+= consumePurchaseFailedEvent;
				}

				#endregion Unity life cycle
				
				//privates
				#region Method for both time

				private void FulFillIAB(GooglePurchase purchase)
				{
						//NONCONSUMABLE
						bool isNonConsumable = false;
						if (nonconsumableList != null) {
								foreach (string nonConsumble in nonconsumableList) {
										if (purchase.productId == nonConsumble) {
												isNonConsumable = true;
												break;
										}
								}
						}

						if (isNonConsumable) {
								// This is the count before this purchase, and the events receive
								// that old value: a first purchase stores 1 but reports 0.
								int currentPurchaseTimes = PlayerPrefs.GetInt (purchase.productId, 0);
								PlayerPrefs.SetInt (purchase.productId, currentPurchaseTimes + 1);
								if (productPurchasedEvent != null) {
										productPurchasedEvent (purchase.productId, currentPurchaseTimes);
								}
								if (OnProductPurchasedEvent != null) {
										OnProductPurchasedEvent (purchase.productId, currentPurchaseTimes);
								}
						} else {
								// Consumable path: counting and the purchased events wait for
								// consumePurchaseSucceededEvent.
								GoogleIAB.consumeProduct (purchase.productId);
						}
				}
				#endregion Method for both time

				//Main methods
				#region Main methods
				private void billingSupportedEvent ()
				{
						UnityEngine.Debug.Log ("billingSupportedEvent");
						hasInititalized = true;
						canMakePayment = true;
				}


				private void billingNotSupportedEvent (string error)
				{
						Debug.Log ("billingNotSupportedEvent: " + error);
						hasInititalized = false;
						canMakePayment = false;
				}


				private void queryInventorySucceededEvent (List<GooglePurchase> purchases,
				                                           List<GoogleSkuInfo> skus)
				{
						Debug.Log (string.Format ("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}",
				                          purchases.Count, skus.Count));
						Prime31.Utils.logObject (purchases);
						Prime31.Utils.logObject (skus);
						// Store prices overwrite any test-file prices for the same ids.
						foreach (GoogleSkuInfo sku in skus) {
								productInfo [sku.productId] = sku.price;
						}
						// Each owned purchase is fulfilled again. A non-consumable counter
						// therefore grows by one on every successful query, and leftover
						// consumables get consumed.
						foreach (GooglePurchase purchase in purchases) {
								FulFillIAB(purchase);
						}
						// Raised on every successful query, including the one from InitializeIAP
						// and ones that return no purchases.
						if (productRestoredEvent != null) {
								productRestoredEvent ();
						}
						if (OnProductRestoredEvent != null) {
								OnProductRestoredEvent ();
						}
				}


				private void queryInventoryFailedEvent (string error)
				{
						Debug.Log ("queryInventoryFailedEvent: " + error);
						if (productRestorFailedEvent != null) {
								productRestorFailedEvent ();
						}
						if (OnProductRestorFailedEvent != null) {
								OnProductRestorFailedEvent ();
						}
				}


				private void purchaseCompleteAwaitingVerificationEvent (string purchaseData, string signature)
				{
						Debug.Log ("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
				}


				private void purchaseSucceededEvent (GooglePurchase purchase)
				{
						Debug.Log ("purchaseSucceededEvent: " + purchase);		
						FulFillIAB(purchase);
				}


				private void purchaseFailedEvent (string error, int response)
				{
						Debug.Log ("purchaseFailedEvent: " + error + ", response: " + response);

						// Response 7 queries the inventory again, response -1005 is reported as a
						// cancel, and any other code is reported as a failure.
						if (response == 7) {
								RestoreIAP ();
						} else if (response == -1005) {
								if (productPurchasedCancelEvent != null) {
										productPurchasedCancelEvent (); 
								}
								if (OnProductPurchasedCancelEvent != null) {
										OnProductPurchasedCancelEvent ();
								}
						} else {
								if (productPurchasedFailEvent != null) {
										productPurchasedFailEvent ();
								}
								if (OnProductPurchasedFailEvent != null) {
										OnProductPurchasedFailEvent ();
								}
						}
				}


				private void consumePurchaseSucceededEvent (GooglePurchase purchase)
				{
						Debug.Log ("consumePurchaseSucceededEvent: " + purchase);
						// Counts the same way as the non-consumable path in FulFillIAB: the events
						// get the count from before this purchase.
						int currentPurchaseTimes = PlayerPrefs.GetInt (purchase.productId, 0);
						PlayerPrefs.SetInt (purchase.productId, currentPurchaseTimes + 1);
						if (productPurchasedEvent != null) {
								productPurchasedEvent (purchase.productId,currentPurchaseTimes); 
						}
						if (OnProductPurchasedEvent != null) {
								OnProductPurchasedEvent (purchase.productId,currentPurchaseTimes);
						}
				}


				private void consumePurchaseFailedEvent (string error)
				{
						Debug.Log ("consumePurchaseFailedEvent: " + error);
						// A failed consume is reported as a failed purchase, and nothing is
						// counted.
						if (productPurchasedFailEvent != null) {
								productPurchasedFailEvent ();
						}
						if (OnProductPurchasedFailEvent != null) {
								OnProductPurchasedFailEvent ();
						}
				}

				#endregion Main methods

		}
}
