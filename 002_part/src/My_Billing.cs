/*
 * Runs in-app purchases through AndroidInAppPurchaseManager and credits the bought baks or gold in
 * PlayerPrefs. The first initMyBilling call registers the purchase and setup listeners and loads
 * the store. On successful setup, OnBillingConnected requests product details, and
 * OnRetriveProductsFinised writes each product's price into the PlayerPrefs keys price1 to
 * price10. Later initMyBilling calls copy the same prices straight from the inventory. Purchases
 * start through bay or the static purchase, and OnProductPurchased credits the SKU's amount and
 * then consumes it.
 */
using UnityEngine;
public class My_Billing : MonoBehaviour {
	/// <summary>
	/// Billing response code for an item that is already owned. OnProductPurchased consumes such an
	/// SKU so it can be bought again.
	/// </summary>
	const int BILLING_RESPONSE_ITEM_ALREADY_OWNED = 7;
	/// <summary>
	/// The object tagged analitics, or null when none exists. bay reports to it only when it is
	/// found.
	/// </summary>
	GameObject analitics;
	void Awake () {
		analitics = GameObject.FindGameObjectWithTag ("analitics");
	}

	/// <summary>
	/// Static, so all instances share it and the listeners are added and the store loaded only on
	/// the first call.
	/// </summary>
	static bool ListnersAdded = false;
	void initMyBilling () {
		if (ListnersAdded){
			// Uses the same ten SKU-to-key mapping as OnRetriveProductsFinised: the s SKUs fill
			// price1 to price4 and the g SKUs fill price5 to price10.
			PlayerPrefs.SetString("price1", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("10000s").price); 
			PlayerPrefs.SetString("price2", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("50000s").price); 
			PlayerPrefs.SetString("price3", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("500000s").price); 
			PlayerPrefs.SetString("price4", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("1000000s").price); 
			PlayerPrefs.SetString("price5", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("10g").price);
			PlayerPrefs.SetString("price6", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("50g").price);
			PlayerPrefs.SetString("price7", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("100g").price);
			PlayerPrefs.SetString("price8", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("500g").price);
			PlayerPrefs.SetString("price9", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("1000g").price);
			PlayerPrefs.SetString("price10", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("10000g").price);
			
		} else {
			print ("BILLING");
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_product_purchased", OnProductPurchased);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore ();
			ListnersAdded = true;
		}		
	}
	
	/// <summary>
	/// Logs the attempt as a Purchase event by SendMessage before starting the purchase.
	/// SetCategory must arrive before SendEventMy because the event uses the stored category.
	/// </summary>
	void bay (string s) {
		if (analitics != null) {
			analitics.SendMessage ("SetCategory", "Purchase", SendMessageOptions.DontRequireReceiver);
			analitics.SendMessage ("SendEventMy", "Try Purchase "+s, SendMessageOptions.DontRequireReceiver);
		}		

		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase (s);
	}

	/// <summary>
	/// Starts a purchase without sending any analytics event.
	/// </summary>
	public static void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase (SKU);
	}

	/// <summary>
	/// Each known SKU adds a fixed amount: for example, 50000s adds 50000 to baks and 100g adds 100
	/// to gold. An unknown SKU adds nothing but is still consumed. Consuming the item lets it be
	/// bought again.
	/// </summary>
	private static void OnProductPurchased (CEvent e) {
		BillingResult result = e.data as BillingResult;
		
		if (result.isSuccess) {
			if (result.purchase.SKU ==  "10000s"){
				PlayerPrefs.SetInt ("baks", PlayerPrefs.GetInt ("baks")+10000);
			}
			if (result.purchase.SKU ==  "50000s"){
				PlayerPrefs.SetInt ("baks", PlayerPrefs.GetInt ("baks")+50000);
			}
			if (result.purchase.SKU ==  "500000s"){
				PlayerPrefs.SetInt ("baks", PlayerPrefs.GetInt ("baks")+500000);
			}
			if (result.purchase.SKU ==  "1000000s"){
				PlayerPrefs.SetInt ("baks", PlayerPrefs.GetInt ("baks")+1000000);
			}
			if (result.purchase.SKU ==  "10g"){
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+10);
			}
			if (result.purchase.SKU ==  "50g"){
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+50);
			}
			if (result.purchase.SKU ==  "100g"){
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+100);
			}
			if (result.purchase.SKU ==  "500g"){
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+500);
			}
			if (result.purchase.SKU ==  "1000g"){
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+1000);
			}
			if (result.purchase.SKU ==  "10000g"){
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold")+10000);
			}
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume (result.purchase.SKU);
			AndroidMessage.Create ("Product Purchased", string.Empty);
		} else {
			// A failed purchase whose response is already owned gets consumed, so the SKU is no
			// longer held, and no currency is credited.
			if (result.response == BILLING_RESPONSE_ITEM_ALREADY_OWNED) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume (result.purchase.SKU);
			}
			AndroidMessage.Create ("Product Purchase Failed", string.Empty);
		}
		
		// Sent for every result, success or failure, with the response code as the value.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent ("Purchase Conplete", "Result", result.response.ToString ());
	}

	/// <summary>
	/// Removes itself first, so it handles only one setup result. Only on success does it subscribe
	/// for product details and request them.
	/// </summary>
	private static void OnBillingConnected (CEvent e){
		BillingResult result = e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		
		if (result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener ("on_retrieve_produc_finished",OnRetriveProductsFinised);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails ();
		} else {
			AndroidMessage.Create ("Connection Failed.", "Check Your Internet Connection");
		}
	}

	/// <summary>
	/// Also removes itself, so another retrieval needs the listener registered again.
	/// </summary>
	private static void OnRetriveProductsFinised (CEvent e) {
		BillingResult result = e.data as BillingResult;		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener ("on_retrieve_produc_finished",OnRetriveProductsFinised);	
		
		if (result.isSuccess) {	
			PlayerPrefs.SetString("price1", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("10000s").price); 
			PlayerPrefs.SetString("price2", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("50000s").price); 
			PlayerPrefs.SetString("price3", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("500000s").price); 
			PlayerPrefs.SetString("price4", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("1000000s").price); 
			PlayerPrefs.SetString("price5", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("10g").price);
			PlayerPrefs.SetString("price6", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("50g").price);
			PlayerPrefs.SetString("price7", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("100g").price);
			PlayerPrefs.SetString("price8", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("500g").price);
			PlayerPrefs.SetString("price9", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("1000g").price);
			PlayerPrefs.SetString("price10", SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("10000g").price);
		} else {
			AndroidMessage.Create ("Connection Failed.", "Check Your Internet Connection");
		}
	}
}
