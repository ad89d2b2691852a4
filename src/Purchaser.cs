/*
 * Sets up in-app purchasing once per run. Awake registers the no-ads product and the coin packs,
 * starts initialization with this object as the listener and keeps the object across scenes.
 * OnInitialized stores the controller and sets the static `hasNoAd` flag, which the ad components
 * read. Purchases start in BuyProductID or BuyNoAds. ProcessPurchase then applies them: no-ads is
 * saved and hides the banner, and coin packs add to the saved TotalCoins.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener {

	private IStoreController controller;
	private IExtensionProvider extensions;
	public static bool hasNoAd;	
	/// <summary>
	/// This static guard makes any later Purchaser, for example one met on returning to a scene
	/// that holds one, destroy itself in Awake.
	/// </summary>
	public static bool alreadyInitialized = false;

	public void Awake(){

		if(alreadyInitialized){
			Destroy(gameObject);
			return;
		}

		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		// Each product has a cross-store id that ProcessPurchase matches on, plus store-specific
		// ids for Google Play and the Apple App Store.
		builder.AddProduct ("no.ads", ProductType.NonConsumable, new IDs {
			{ "no_ads", GooglePlay.Name },
			{ "no.ads", AppleAppStore.Name }
		});

		builder.AddProduct ("800Coins", ProductType.Consumable, new IDs {
			{"coinpack800", GooglePlay.Name},
			{"coinpack800", AppleAppStore.Name}
		});

		builder.AddProduct ("5000Coins", ProductType.Consumable, new IDs {
			{"coinpack5000", GooglePlay.Name},
			{"coinpack5000", AppleAppStore.Name}
		});

		builder.AddProduct ("28000Coins", ProductType.Consumable, new IDs {
			{"coinpack28000", GooglePlay.Name},
			{"coinpack28000", AppleAppStore.Name}
		});

		builder.AddProduct ("2000Coins", ProductType.Consumable, new IDs {
			{"coinpack2000", GooglePlay.Name},
			{"coinpack2000", AppleAppStore.Name}
		});

		builder.AddProduct ("12000Coins", ProductType.Consumable, new IDs {
			{"coinpack12000", GooglePlay.Name},
			{"coinpack12000", AppleAppStore.Name}
		});

		builder.AddProduct ("28000Coins", ProductType.Consumable, new IDs {
			{"coinpack28000", GooglePlay.Name},
			{"coinpack28000", AppleAppStore.Name}
		});


		Debug.Log ("Start Initializing shop");
		// Initialization runs asynchronously, and until OnInitialized runs the controller is null,
		// so BuyProductID only logs.
		UnityPurchasing.Initialize (this, builder);
		alreadyInitialized = true;
		DontDestroyOnLoad (gameObject);
	}
	
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("Boutique is initialized");
		this.controller = controller;
		this.extensions = extensions;

		//check
		Product pd_noAds = controller.products.WithID ("no.ads");
		// A receipt on the non-consumable no-ads product restores the purchase and also saves it
		// to PlayerPrefs.
		if (pd_noAds != null && pd_noAds.hasReceipt == true) {
			PlayerPrefs.SetInt("NoAds",1);
			hasNoAd=true;
		}
		// The saved preference alone also sets the flag, and nothing in this class clears it.
		if(PlayerPrefs.GetInt ("NoAds") == 1)
			hasNoAd=true;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
	}
	
	private bool IsInitialized()
	{
		//Return whether or not the store successfully initialized
		return controller != null && extensions != null;
	}

	/// <summary>
	/// A purchase starts only when the store is initialized and the product exists and is on sale;
	/// otherwise the call only logs.
	/// </summary>
	public void BuyProductID(string productId)
	{
		// Only buy once the IAP service has been initialized
		if (IsInitialized())
		{
			// If the look up found a product for this device's store and that product is ready to be sold, then buy it.
			Product product = controller.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				controller.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// ... Report that the store is not initialized
		else
			Debug.Log("BuyProductID FAIL. Not initialized.");
	}

	public void BuyNoAds(){
		BuyProductID ("no.ads");
	}

	/// <summary>
	/// Coin packs add their amount to TotalCoins, which defaults to 0: 1500 coins plus the 2000
	/// pack gives 3500. An id that matches no branch is only logged.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){
		if (e.purchasedProduct.definition.id.Equals("no.ads")) {
			//Une fois acheté, plus d'ad
			PlayerPrefs.SetInt ("NoAds", 1);
			GameObject banner = GameObject.FindWithTag("banniere");
			// `hasNoAd` is set here only when a banner object is found; otherwise the saved NoAds
			// value sets it at the next initialization.
			if(banner != null)
			{
				banner.GetComponent<banniere>().cacher();
				hasNoAd=true;
			}
		} else if (e.purchasedProduct.definition.id.Equals ("800Coins")) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) + 800);
		} else if (e.purchasedProduct.definition.id.Equals ("2000Coins")) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) + 2000);
		} else if (e.purchasedProduct.definition.id.Equals ("5000Coins")) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) + 5000);
		} else if (e.purchasedProduct.definition.id.Equals ("12000Coins")) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) + 12000);
		} else if (e.purchasedProduct.definition.id.Equals ("28000Coins")) {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins", 0) + 28000);
		} else {
			Debug.Log("No products \"no.ads\"");
		}
		// Returning Complete marks the purchase as finished, so the purchasing system does not
		// deliver it to ProcessPurchase again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason){
		
	}

	/// <summary>
	/// Unlike BuyProductID, this passes the id straight to the controller, so OnInitialized must
	/// have run first.
	/// </summary>
	public void OnPurchaseClicked(string productId){
		controller.InitiatePurchase(productId);
	}
}
