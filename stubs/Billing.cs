// Stand-in for the billing plugin (not the real plugin): connects at once, lists the products the host adds, answers unpaid; nothing is owned.
using System;
using System.Collections.Generic;

/// <summary>One instance per type, created on first use.</summary>
public abstract class SA_Singleton<T> where T : class, new()
{
	static T _instance;

	public static T instance
	{
		get { return _instance ?? (_instance = new T()); }
	}
}

public class UM_InAppProduct
{
	public string id;
	public string LocalizedPrice;
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
	public bool IsInited { get; private set; }

	readonly HashSet<string> owned = new HashSet<string>();

	/// <summary>Connects at once and raises a successful connection result.</summary>
	public void Init()
	{
		IsInited = true;
		OnBillingConnectFinishedAction?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
	}

	/// <summary>Nothing was ever sold, so there is nothing to restore.</summary>
	public void RestorePurchases()
	{
	}

	/// <summary>Every purchase fails: the result is raised at once, unpaid.</summary>
	public void Purchase(string id)
	{
		UM_InAppProduct product = GetProductById(id) ?? new UM_InAppProduct { id = id };
		OnPurchaseFlowFinishedAction?.Invoke(new UM_PurchaseResult { isSuccess = false, product = product });
	}

	public bool IsProductPurchased(string id)
	{
		return owned.Contains(id);
	}

	public UM_InAppProduct GetProductById(string id)
	{
		return InAppProducts.Find(p => p.id == id);
	}

	/// <summary>Stand-in only: lists a product with its price text.</summary>
	public void AddProduct(string id, string localizedPrice)
	{
		InAppProducts.Add(new UM_InAppProduct { id = id, LocalizedPrice = localizedPrice });
	}

	/// <summary>Stand-in only, for tests: marks a product owned.</summary>
	public void MarkOwnedForTest(string id)
	{
		owned.Add(id);
	}
}
