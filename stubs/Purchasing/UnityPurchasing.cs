// Stand-in for Unity IAP (not the real store): it starts with the builder's products, none with a receipt,
// and answers every purchase unpaid, unless a test's own call lets the next one through.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public interface IExtensionProvider
	{
	}

	public interface IPurchasingModule
	{
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed (InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);

		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase (Product product);

		void InitiatePurchase (string productId);
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public class IDs : IEnumerable
	{
		/// <summary>
		/// Drops the store-specific ID, so products are matched only by their own ID, unlike Unity
		/// IAP, which maps IDs per store.
		/// </summary>
		public void Add (string id, string store)
		{
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			yield break;
		}
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool hasReceipt, availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product> ();

		public Product WithID (string id)
		{
			return all.FirstOrDefault (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (IPurchasingModule module)
		{
			return new ConfigurationBuilder ();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs)
		{
			if (products.WithID (id) == null)
				products.all.Add (new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool paid;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			// Answers at once with OnInitialized and never calls OnInitializeFailed, whereas Unity
			// IAP initializes asynchronously and can report failure.
			listener.OnInitialized (new Store { listener = listener, products = builder.products }, new Store ());
		}

		// For tests only: the next purchase goes through. The start never calls it.
		public static void LetNextPurchaseThrough ()
		{
			paid = true;
		}

		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;

			public ProductCollection products { get; internal set; }

			public void InitiatePurchase (string productId)
			{
				InitiatePurchase (products.WithID (productId));
			}

			public void InitiatePurchase (Product product)
			{
				Debug.Log ("[Purchasing] " + product?.definition.id + (paid ? " bought" : " unpaid"));
				if (paid && product != null)
					listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				else
					listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				paid = false;
			}
		}
	}
}
