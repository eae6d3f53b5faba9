// Stand-ins for the services the game talks to: Unity Analytics (events are accepted), Unity Ads (an advert is
// supported, ready, and reports that it finished), Unity IAP (the store initializes with the products asked for;
// a purchase is never paid, so it fails, unless a test's own call approves it) and the Facebook SDK (initializes;
// nobody is logged in and a login comes back cancelled).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	/// <summary>
	/// Each call here answers at once on the calling thread. The store, the button's manager and
	/// Initialize all share StoreStandIn.Current, so a purchase reaches whatever listeners the
	/// latest Initialize gathered.
	/// </summary>
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		/// <summary>
		/// This only logs the event name and returns Ok. Unity Analytics would send the name and
		/// data to its service, and can report a failure result.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics: " + customEventName);
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId) { isInitialized = true; }
		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }

		/// <summary>
		/// The callback runs with Finished before Show returns. Unity Ads shows a real advert and
		/// reports later, and the result may be Skipped or Failed.
		/// </summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Advert shown: " + placementId);
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Purchasing
{
	using UnityEngine.Events;

	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
		public string id { get; private set; }
		public ProductType type { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; private set; }
		public bool hasReceipt { get { return receipt != null; } }
		public string receipt { get; internal set; }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; private set; }
	}

	public interface IPurchasingModule { }
	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		Product[] all { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		/// <summary>
		/// The modules passed in are ignored here.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	/// <summary>The billing stand-in: every purchase is refused as unpaid unless a test approves it with Approve.</summary>
	public class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
	{
		internal readonly List<IStoreListener> listeners = new List<IStoreListener>();
		private readonly HashSet<string> approved = new HashSet<string>();

		internal StoreStandIn(IEnumerable<ProductDefinition> products) { all = products.Select(p => new Product(p)).ToArray(); }

		public static StoreStandIn Current { get; internal set; }

		public Product[] all { get; private set; }

		/// <summary>For a test's own call only: lets the next purchase of this product be paid.</summary>
		public void Approve(string productId) { approved.Add(productId); }

		public void InitiatePurchase(string productId)
		{
			var product = all.FirstOrDefault(p => p.definition.id == productId);
			if (product == null)
			{
				foreach (var l in listeners.ToArray()) l.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (approved.Remove(productId))
			{
				product.receipt = "approved-" + productId;
				// The PurchaseProcessingResult each listener returns is ignored here. In Unity
				// IAP, Pending keeps the transaction open until it is confirmed.
				foreach (var l in listeners.ToArray()) l.ProcessPurchase(new PurchaseEventArgs(product));
			}
			else foreach (var l in listeners.ToArray()) l.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		/// <summary>
		/// The store casts itself to T, so only IAppleExtensions or IStoreExtension can be served.
		/// Any other extension type throws InvalidCastException.
		/// </summary>
		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		public void RestoreTransactions(Action<bool> callback)
		{
			foreach (var p in all.Where(p => p.hasReceipt && p.definition.type == ProductType.NonConsumable))
				foreach (var l in listeners.ToArray()) l.ProcessPurchase(new PurchaseEventArgs(p));
			callback(true);
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StoreStandIn(builder.products);
			store.listeners.Add(listener);
			if (StoreStandIn.Current != null) store.listeners.AddRange(StoreStandIn.Current.listeners.Where(l => l != listener));
			StoreStandIn.Current = store;
			// OnInitialized runs synchronously and OnInitializeFailed is never called. Unity IAP
			// initializes asynchronously and can fail.
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>Unity IAP's codeless button: a click asks the store for its product and reports the answer.</summary>
	[RequireComponent(typeof(UI.Button))]
	public class IAPButton : MonoBehaviour, IStoreListener
	{
		[Serializable] public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
		[Serializable] public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

		public string productId;
		public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
		public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

		private void Start() { GetComponent<UI.Button>().onClick.AddListener(() => IAPButtonStoreManager.Instance.Purchase(this)); }

		void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions) { }
		void IStoreListener.OnInitializeFailed(InitializationFailureReason error) { }

		PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs e)
		{
			if (e.purchasedProduct.definition.id == productId) onPurchaseComplete.Invoke(e.purchasedProduct);
			return PurchaseProcessingResult.Complete;
		}

		void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			if (product.definition.id == productId) onPurchaseFailed.Invoke(product, reason);
		}

		public class IAPButtonStoreManager
		{
			public static IAPButtonStoreManager Instance { get; } = new IAPButtonStoreManager();
			public IExtensionProvider ExtensionProvider { get { return StoreStandIn.Current; } }

			internal void Purchase(IAPButton button)
			{
				var store = StoreStandIn.Current;
				if (store == null) return;
				store.listeners.Add(button);
				try { store.InitiatePurchase(button.productId); }
				finally { store.listeners.Remove(button); }
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		[NonSerialized] private List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();
		public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			InvokePersistent(arg0, arg1);
			foreach (var l in listeners.ToArray()) l(arg0, arg1);
		}
	}
}

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IAppInviteResult : IResult { }
	public interface IShareResult : IResult { }

	internal class Result : ILoginResult, IAppInviteResult, IShareResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get { return null; } }
		public IEnumerable<string> Permissions { get { return new string[0]; } }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return false; } }

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp() { }

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			callback?.Invoke(new Result { Cancelled = true });
		}

		/// <summary>
		/// Both share and app invite come back cancelled at once, where the Facebook SDK would show
		/// a dialog.
		/// </summary>
		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			callback?.Invoke(new Result { Cancelled = true });
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				callback?.Invoke(new Result { Cancelled = true });
			}
		}
	}
}
