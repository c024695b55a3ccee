/*
 * Keeps one object alive across scenes that runs in-app purchases through Google Play billing or
 * the Amazon store, whichever the saved appstore key names. Start initialises Google billing
 * directly or schedules an Amazon item query, while OnEnable and OnDisable attach and detach
 * handlers for both stores' billing events. Purchase requests arrive by BroadcastMessage into
 * TryToConsumeProduct. Success handlers from both stores funnel into
 * DoPurchaseSuccessfulImplementation, which stores playerMadeAPurchase as 1 and removes banners;
 * the ad scripts read that flag to skip ads.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPPersistentObject : MonoBehaviour {

	//Attach on persistent object

	public string[] googleIABProductIDs;
	public string[] iTunesProductIDs;
	/// <summary>
	/// Sent to the Amazon store five seconds after Start to fetch item data.
	/// </summary>
	public string[] amazonProductIDs;

	/// <summary>
	/// Passed to GoogleIAB.init only when the saved store is google.
	/// </summary>
	public string googleBase64Key = "";
	/// <summary>
	/// Records the latest answer from the Google billing check.
	/// </summary>
	private bool billingIsSupported;

	void Start() {
		// Runs before the store check, so the object persists whatever the store value is.
		DontDestroyOnLoad(gameObject);
		if(PlayerPrefs.GetString("appstore") == "google"){
			GoogleIAB.init(googleBase64Key);
		}
		else if(PlayerPrefs.GetString("appstore") == "amazon"){
			Invoke("GetListOfSKUsFromAmazonServer", 5f);//to give amazon to initiate our GameCircle
		}
	}

	// Listen to all events for illustration purposes
	void OnEnable(){
		// Listens to all the Google IAB events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		// Each handler added here is removed in OnDisable in a matching pair, so re-enabling never
		// subscribes twice and no handler stays on the static events after the object is disabled
		// or destroyed; a change to one list must be mirrored in the other.
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// Listen to all events for illustration purposes
		AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent_amazon;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
	}
	
	// Remove all event handlers
	void OnDisable(){
		// Remove all Google IAB event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		// Remove all Amazon event handlers
		AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent_amazon;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
	}





	/// <summary>
	/// Called by name through BroadcastMessage from GenericButtons.buyItem; a store value other
	/// than amazon or google only logs the ID.
	/// </summary>
	void TryToConsumeProduct(string productIDIN){
		Debug.Log("############"+productIDIN);
		if (PlayerPrefs.GetString("appstore") == "amazon")
		{
			Debug.Log("Amazon purchase");
			AmazonIAP.initiatePurchaseRequest(productIDIN);//buy product to player
		}
		else if (PlayerPrefs.GetString("appstore") == "google")
		{
			Debug.Log("Google purchase");
			GoogleIAB.purchaseProduct(productIDIN);//buy product to player
			// Consume is requested right after the purchase request, without waiting for its
			// result; its success event also leads to DoPurchaseSuccessfulImplementation.
			GoogleIAB.consumeProduct(productIDIN);//only call this if its consumable and only after giving the player what they paid for
		}
	}
	
	/// <summary>
	/// Only logs; no restore request is made for either store.
	/// </summary>
	void TryToRestorePurchases()
	{
		Debug.Log("TryToRestorePurchases() called");

		//not required by Amazon
	}
	


	#region GOOGLE
	
	/// <summary>
	/// Raised after GoogleIAB.init; queries the configured Google product IDs, and the result is
	/// only logged.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log("######################### billingSupportedEvent");
		billingIsSupported = true;
		GoogleIAB.queryInventory( googleIABProductIDs);
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log("######################## billingNotSupportedEvent: " + error);
		billingIsSupported = false;
	}
	
	
	/// <summary>
	/// Logs both counts and dumps the lists through Prime31.Utils.logObject; owned purchases found
	/// here are not granted again.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format("################# queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	void purchaseCompleteAwaitingVerificationEvent (string purchaseData, string signature) {
		Debug.Log ("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}

	/// <summary>
	/// Both this and consumePurchaseSucceededEvent call the grant, so a purchase followed by its
	/// consume runs it twice, writing the same flag value 1 each time.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("########################## purchaseSucceededEvent: " + purchase);

		DoPurchaseSuccessfulImplementation(purchase.productId);//set player as paid user here
	}
	
	
	/// <summary>
	/// Only logs; unlike the Amazon path, DoThingsWhenIAPUnsuccessfulOrCancelled is not called
	/// here.
	/// </summary>
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log("purchaseFailedEvent: " + error + response);
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);

		DoPurchaseSuccessfulImplementation(purchase.productId);//set player as paid user here
	}

	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

	#endregion




#region AMAZON
	/// <summary>
	/// Invoked by Start after five seconds; the reply reaches one of the two item-data handlers
	/// below, which only log.
	/// </summary>
	void GetListOfSKUsFromAmazonServer()
	{
		AmazonIAP.initiateItemDataRequest(amazonProductIDs);
	}


	private void itemDataRequestFailedEvent()
	{
		Debug.Log("############# itemDataRequestFailedEvent() called");
		AmazonIAP.Log("itemDataRequestFailedEvent");
	}
	
	
	private void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		Debug.Log("############# itemDataRequestFinishedEvent() called");
		AmazonIAP.Log("itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count);
	}
	
	
	/// <summary>
	/// Logs the reason, then calls the shared failure hook, whose body is empty.
	/// </summary>
	private void purchaseFailedEvent_amazon (string reason)
	{
		AmazonIAP.Log("purchaseFailedEvent: " + reason);
		DoThingsWhenIAPUnsuccessfulOrCancelled();
	}
	
	
	/// <summary>
	/// Passes receipt.sku on, but the grant ignores it.
	/// </summary>
	private void purchaseSuccessfulEvent(AmazonReceipt receipt)
	{
		AmazonIAP.Log("purchaseSuccessfulEvent: " + receipt);
		DoPurchaseSuccessfulImplementation(receipt.sku);
	}
	
	
	private void purchaseUpdatesRequestFailedEvent()
	{
		AmazonIAP.Log("purchaseUpdatesRequestFailedEvent");
	}
	
	
	/// <summary>
	/// Logs the revoked count and each receipt; revoked items do not reset playerMadeAPurchase.
	/// </summary>
	private void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
	{
		AmazonIAP.Log("purchaseUpdatesRequestSuccessfulEvent. revoked skus: " + revokedSkus.Count);
		foreach(AmazonReceipt receipt in receipts)
		{
			AmazonIAP.Log(receipt.ToString());
		}
	}
	
	
	private void onSdkAvailableEvent(bool isTestMode)
	{
		AmazonIAP.Log("################### onSdkAvailableEvent. isTestMode: " + isTestMode);
	}
	
	
	private void onGetUserIdResponseEvent(string userId)
	{
		AmazonIAP.Log("onGetUserIdResponseEvent: " + userId);
	}
#endregion



	/// <summary>
	/// productIDIN is ignored: every product from either store sets the same flag, so any purchase
	/// stops the ads in AmazonAdsPersistentObject, AdsCaller.ShowAppLovin and SetApplovin.
	/// </summary>
	void DoPurchaseSuccessfulImplementation(string productIDIN){
		//set player as paid user
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);
		// Hides the Amazon banner and destroys the AdMob banner whichever store is active.
		EasyAmazonAdsManager.HideBanner();
		//destroy ad banners
		AdMobAndroid.destroyBanner();
	}

	/// <summary>
	/// Called only from the Amazon purchase failure handler.
	/// </summary>
	void DoThingsWhenIAPUnsuccessfulOrCancelled(){
	}
}
