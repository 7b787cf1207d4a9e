using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.UI;
using ZalveTec.uSCL;

/// <summary>
/// A shop scene: a price text and a buy action that writes the product's preference, then logs
/// "done". The billing stand-in answers every purchase unpaid.
/// </summary>
public class ProductTests
{
	Text price;
	SCLAction buy, check;

	void Start(string product)
	{
		// The purchase manager instance outlives each scene, so a product is added only the first
		// time it is used.
		if (UM_InAppPurchaseManager.instance.GetProductById(product) == null)
		{
			UM_InAppPurchaseManager.instance.AddProduct(product, "0,99 €");
		}
		Scl.Scene(() =>
		{
			PlayerPrefsEntryRef bought = ScriptableObject.CreateInstance<PlayerPrefsEntryRef>();
			bought.name = "Bought";
			// Bought starts false, read back as 0.
			bought.Default = new ZalveTec.Utils.Value(false);
			Scl.Get<PlayerPrefsSystem>().Entries.Add(bought);
			ProductRef id = new ProductRef { Id = product };

			price = new GameObject("Price").With<LocalizedUIPriceText>(p => p.ProductRef = id).GetComponent<Text>();
			buy = Scl.Act("Buy", Scl.Do<PurchaseProduct>(c => { c.Product = id; c.PlayerPrefEntry = bought; }), Scl.Mark("done"));
			check = Scl.Act("Check", Scl.Do<IsProductPurchased>(c => { c.Product = id; c.PlayerPrefEntry = bought; }));
		});
	}

	[Fact]
	public void Job12_Products()
	{
		Start("no_ads");
		Assert.True(Object.FindObjectOfType<ProductSystem>().IsConnected());
		// The price text is the registered price string unchanged.
		Assert.Equal("0,99 €", price.text);

		buy.Execute();
		EngineHost.Frame();
		// The purchase finishes unpaid: the action goes on to "done" but Bought stays 0.
		Assert.Equal("done", Scl.Logged);
		Assert.Equal(0, PlayerPrefs.GetInt("Bought"));
	}

	[Fact]
	public void OwnedProductIsWrittenWithoutPurchase()
	{
		Start("owned_pack");
		UM_InAppPurchaseManager.instance.MarkOwnedForTest("owned_pack");
		// An owned product makes the check write Bought as 1 with no purchase.
		check.Execute();
		Assert.Equal(1, PlayerPrefs.GetInt("Bought"));

		PlayerPrefs.SetInt("Bought", 0);
		// Buying an owned product writes 1 again and logs "done" within the same call, with no
		// frame run.
		buy.Execute();
		Assert.Equal("done", Scl.Logged);
		Assert.Equal(1, PlayerPrefs.GetInt("Bought"));
	}
}
