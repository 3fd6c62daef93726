/*
 * Tests the shop, the in-app store and the rifle customization against PlayerPrefs, which holds
 * coins, bullets, unlocks and owned items. Shop builds the shop scene with coin and bullet labels,
 * five bonus labels, a popup shared with SettingsMenu and eleven pressable buttons. Coin purchases
 * run through OpenIAB, whose paid answer and list of consumed products let a test tell credited,
 * pending and consumed purchases apart. IAPManager and CustomizationSettings are reached through
 * Singleton, and the tests check that they rebuild from PlayerPrefs after being destroyed and
 * ignore duplicates.
 */
using OnePF;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	SettingsMenu settings;
	ShopBonus bonus;
	ShopIcons icons;

	void Shop ()
	{
		Load ("Shop");
		Engine.Load (() => {
			settings = Scenes.MainCamera ().AddComponent<SettingsMenu> ();
			// The popup rests at y = -6 and rises to y = -1 when there are not enough coins.
			settings.PopUpInfo = Go ("PopUp", null, 0, -6).transform;
			icons = Go ("Icons").AddComponent<ShopIcons> ();
			icons.coins = Text (); icons.bullets = Text ();
			bonus = Go ("Bonus").AddComponent<ShopBonus> ();
			bonus.Bonus1 = Text (); bonus.Bonus2 = Text (); bonus.Bonus3 = Text (); bonus.Bonus4 = Text (); bonus.Bonus5 = Text ();
			string[] buttons = { "Bullets1", "Bullets2", "Bullets3", "Machinegun", "Shotgun", "Coins1", "Coins2", "Coins3", "Coins4", "Coins5", "BX5Kuva" };
			// Buttons go in rows of five, three units apart. For example, i = 7 sits at x = -6 +
			// 3·2 = 0, y = 3 - 3·1 = 0, and BX5Kuva, i = 10, opens the third row at (-6, -3).
			for (int i = 0; i < buttons.Length; i++)
				Button (buttons [i], -6 + 3 * (i % 5), 3 - 3 * (i / 5));
		});
		Engine.Frame ();
	}

	[Fact]
	public void ShopSellsBulletsAndGunsForCoinsOrRaisesTheNotEnoughCoinsPopup ()
	{
		PlayerPrefs.SetInt ("goldCoins", 3200);
		PlayerPrefs.SetInt ("extraBullets", 3);
		PlayerPrefs.SetInt ("mediumLevel", 1);
		PlayerPrefs.SetInt ("proLevel", 1);
		Shop ();
		// With the medium and pro levels both at 1, the first bonus label shows +180 and the fifth
		// +3600.
		Assert.Equal ("+180", bonus.Bonus1.text);
		Assert.Equal ("+3600", bonus.Bonus5.text);

		// Bullets1 costs 600 coins and gives 10 bullets: 3200 coins become 2600, and 3 bullets
		// become 13.
		Press (GameObject.Find ("Bullets1"));
		Assert.Equal ("2600", icons.coins.text);
		Assert.Equal ("13", icons.bullets.text);
		// Bullets3 costs 2000 coins for 50 bullets: 2600 becomes 600 coins, and 13 becomes 63
		// bullets.
		Press (GameObject.Find ("Bullets3"));
		Assert.Equal (600, PlayerPrefs.GetInt ("goldCoins"));
		Assert.Equal (63, PlayerPrefs.GetInt ("extraBullets"));

		// With 600 coins the shotgun is refused. The popup rises within half a second, drops back
		// after three more seconds, and the shotgun stays locked.
		Press (GameObject.Find ("Shotgun"));
		Engine.Run (0.5f);
		Assert.Equal (-1f, settings.PopUpInfo.position.y);
		Engine.Run (3);
		Assert.Equal (-6f, settings.PopUpInfo.position.y);
		Assert.Equal (0, PlayerPrefs.GetInt ("shotgunlock"));

		PlayerPrefs.SetInt ("goldCoins", 15000);
		Press (GameObject.Find ("Machinegun"));
		// A second press on an owned gun costs nothing, so the two guns together use up all 15000
		// coins.
		Press (GameObject.Find ("Machinegun"));
		Press (GameObject.Find ("Shotgun"));
		Assert.Equal (0, PlayerPrefs.GetInt ("goldCoins"));
		Assert.Equal (2, PlayerPrefs.GetInt ("machinegunlock") + PlayerPrefs.GetInt ("shotgunlock"));

		Press (GameObject.Find ("Coins5"));
		Press (GameObject.Find ("Coins5"));
		Assert.Equal (0, PlayerPrefs.GetInt ("goldCoins"));
		// The coin packs are paid with money, not coins, so pressing them leaves the balance at 0
		// and consumes nothing.
		Assert.Empty (OpenIAB.Consumed);
		Press (GameObject.Find ("BX5Kuva"));
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.PelnoVan.BiathlonX5", Engine.OpenedURL);
	}

	[Theory]
	[InlineData (IAPManager.SKU_Item.Coin1, 720)]
	[InlineData (IAPManager.SKU_Item.Coin3, 2400)]
	[InlineData (IAPManager.SKU_Item.Coin5, 14400)]
	public void APaidStoreCreditsTheBundleWithTheRankBonusAndConsumesIt (IAPManager.SKU_Item item, int coins)
	{
		PlayerPrefs.SetInt ("mediumLevel", 1);
		OpenIAB.AnswerPaid (true);
		// Paid while the game was not running: never credited nor consumed, so the next start finds it pending.
		OpenIAB.purchaseProduct (item.ToString ());
		IAPManager store = Singleton<IAPManager>.Instance;
		Engine.Frame ();
		// The inventory query on the first frame finds the pending purchase, credits it with the
		// rank bonus and consumes it.
		Assert.True (store.QueryInventoryBool);
		Assert.Equal (coins, PlayerPrefs.GetInt ("goldCoins"));
		Assert.Equal ("Coin2", store.GetTitle (store.FindProduct (IAPManager.SKU_Item.Coin2)));
		store.Purchase (item);
		Assert.Equal (2 * coins, PlayerPrefs.GetInt ("goldCoins"));
		// Each credit consumes the product once, so the pending purchase and the new one appear in
		// this order.
		Assert.Equal (new[] { item.ToString (), item.ToString () }, OpenIAB.Consumed);
		Load ("mainMenu");
		// The menu scene holds its own store object: a duplicate, destroyed in its Awake before any Start.
		Engine.Load (() => Go ("IAPManager").AddComponent<IAPManager> ());
		Engine.Frame ();
		// The menu's own manager is destroyed, so the first instance stays and nothing is credited
		// twice.
		Assert.Same (store, Singleton<IAPManager>.Instance);
		Assert.Equal (2 * coins, PlayerPrefs.GetInt ("goldCoins"));
	}

	[Fact]
	public void CustomizationEquipsBuysAndRestoresSkinsAndRifles ()
	{
		CustomizationSettings settings = Singleton<CustomizationSettings>.Instance;
		Assert.Equal (CustomizationSettings.RifleSkin.RifleSkinOriginal, settings.EquipedRifleSkin);
		settings.BuyRifleSkin (CustomizationSettings.RifleSkin.RifleSkinDali);
		settings.BuyRifle (CustomizationSettings.RifleType.RifleWinchester);
		settings.EquipRifleSkin (CustomizationSettings.RifleSkin.RifleSkinWood1);
		// There is one flag per skin: the original at index 0 and the bought Dali at index 4.
		// Wood1 is equipped without being bought, so its flag stays 0.
		Assert.Equal ("1;0;0;0;1;0;0;0;0;0;0", PlayerPrefs.GetString ("AvailableSkins"));
		Assert.Equal ("1;1", PlayerPrefs.GetString ("AvailableRifles"));

		Object.Destroy (settings.gameObject);
		Engine.Frame ();
		// After destruction a new instance is created, and it reads the equipped skin and rifle
		// back from PlayerPrefs.
		settings = Singleton<CustomizationSettings>.Instance;
		Assert.Equal (CustomizationSettings.RifleSkin.RifleSkinWood1, settings.EquipedRifleSkin);
		Assert.Equal (CustomizationSettings.RifleType.RifleWinchester, settings.EquipedRifle);
		bool[] skins = null;
		CustomizationSettings.RestoreItems restore = (items, equipped) => skins = items;
		CustomizationSettings.OnRestoreItemsSkin += restore;
		settings.UpdateStore ();
		Engine.Frame ();
		// The event is static, so the handler is removed to keep it from outliving this test.
		CustomizationSettings.OnRestoreItemsSkin -= restore;
		Assert.True (skins [4] && !skins [1]);
	}
}
