/*
 * Unity IAP store listener for a single non-consumable product that removes ads. Start keeps the
 * object across scene loads, subscribes RestorePurchases to "restore_iap" and begins
 * initialisation. OnInitialized stores the controller and extensions, caches localized prices and
 * announces "purchasing_initialized". A completed purchase of the product calls
 * PlayerSettings.OffAds and saves PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string removeAdsID = "removeBowlingAds";

	/// <summary>
	/// Static, so they outlive scene loads and are shared by every Purchaser; Start skips
	/// initialisation when the controller is already set.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	public static bool isInitialized = false;

	/// <summary>
	/// Localized price strings keyed by product id, filled in OnInitialized and empty until then.
	/// </summary>
	public static Dictionary<string , string> priceStrings = new Dictionary<string , string>();

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad ( gameObject );

		EventManager.StartListening ( "restore_iap" , RestorePurchases );

		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}
		
	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(removeAdsID, ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// Both references are set together in OnInitialized, so if either is null the store is not
		// ready.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyProduct()
	{		
		BuyProductID(removeAdsID);
	}

	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{ 
			Product product = m_StoreController.products.WithID(productId); 

			// Buys only when the store knows the product and it is currently available. The
			// outcome arrives later in ProcessPurchase or OnPurchaseFailed.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases() 
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restores only on iPhone and macOS players, through the Apple extension; every other
		// platform just logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => 
			{
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
	/// This overload takes an object so it matches EventManager's listener signature.
	/// </summary>
	public void RestorePurchases(object o)
	{
		RestorePurchases();
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;

		m_StoreExtensionProvider = extensions;

		Product[] products = m_StoreController.products.all;

		for ( int i = 0 ; i < products.Length ; i++ )
		{
			priceStrings.Add(products[i].definition.id, products[i].metadata.localizedPriceString);
		}

		isInitialized = true;

		EventManager.TriggerEvent ( "purchasing_initialized" , null );
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals(args.purchasedProduct.definition.id, removeAdsID, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

			PlayerSettings.OffAds();
		}
        else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// PlayerPrefs is saved for every processed purchase, whether or not the product was
		// recognized.
		PlayerPrefs.Save();

		// Returning Complete tells Unity IAP the purchase is finished, including for unrecognized
		// products.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

}
