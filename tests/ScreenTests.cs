/*
 * Drives game screens through the inherited Do command strings ("call", "open", "close", "wait",
 * "type", "key", "click"), then checks the texts, active objects, currencies and PlayerPrefs they
 * leave behind. Several tests seed PlayerPrefs before opening a screen, so the stored values
 * decide what the screen shows. The static helpers build the expected values that the assertions
 * compare against.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Statistics, shop, kit screens, effects and the backgrounds demo.
/// </summary>
public class ScreenTests : Play
{
	/// <summary>
	/// Builds a title line and then five lines, where row hit holds value and every other row holds
	/// other; a hit of -1 fills all rows with other. For example, Rows("Wins", 1, "1", "0") gives
	/// "Wins\n0\n1\n0\n0\n0\n".
	/// </summary>
	static string Rows(string title, int hit, string value, string other)
	{
		return title + "\n" + string.Concat(Enumerable.Range(0, 5).Select(i => (i == hit ? value : other) + "\n"));
	}

	static int OtherDay()
	{
		// Returns a day of 1 to 28 that never equals today: day 5 gives 6, and day 28 gives 1.
		return DateTime.Now.Day % 28 + 1;
	}

	static Transform Child(Transform parent, string name)
	{
		// Single throws unless exactly one direct child has the name, so each call also asserts
		// that the child is unique.
		return parent.Cast<Transform>().Single(t => t.name == name);
	}

	static bool[] Deals()
	{
		// Gives one flag per shop item, in order; callers index 28 items.
		return Active<ShopDeals>().shopItems.Select(item => item.activeSelf).ToArray();
	}

	[Fact]
	public void Statistics_ShowTheLossOfAPlayedMatchPerMatchupAndPerMap()
	{
		Do("call EvolutionScreen.BuyRace 1", "call EvolutionScreen.ConfirmPurchase", "call MainMenu.QuickMatch", "wait 1",
			"call InitiateGame.StartBlackheartsPearl", "wait 5", "call DamagePlayer.Concede", "wait 5",
			"open ProfileStats", "call ProfileStats.Select 1", "open MapStats", "type MapStats.mapDropdown BlackheartsPearl");

		ProfileStats profile = Active<ProfileStats>();
		Assert.Equal("Giants Stats", profile.title.text);
		// The loss lands only in the row for the computer's race, and no row gains a win rate.
		Assert.Equal(Rows("Losses", ComputerPlayer.raceIndex, "1", "0"), profile.losses.text);
		Assert.Equal(Rows("Win Rate", -1, "", "0.0%"), profile.winrate.text);
		Assert.Equal(Rows("Losses", 1, "1", "0"), Active<MapStats>().losses.text);
	}

	[Fact]
	public void Statistics_WinRateIsWinsOverGamesPlayed()
	{
		// Selecting 1 shows the row 2 counts: 3 wins of 4 games is 75.0% with 1 loss; map 5 row 1
		// is 1 win of 3, or 33.3%.
		PlayerPrefs.SetInt("Wins1,2", 3);
		PlayerPrefs.SetInt("GamesPlayed1,2", 4);
		PlayerPrefs.SetInt("MapWins5,1", 1);
		PlayerPrefs.SetInt("MapGamesPlayed5,1", 3);
		Do("open ProfileStats", "call ProfileStats.Select 1", "open MapStats", "type MapStats.mapDropdown 5");

		Assert.Equal(Rows("Win Rate", 2, "75.0%", "0.0%"), Active<ProfileStats>().winrate.text);
		Assert.Equal(Rows("Losses", 2, "1", "0"), Active<ProfileStats>().losses.text);
		Assert.Equal(Rows("Win Rate", 1, "33.3%", "0.0%"), Active<MapStats>().winrate.text);
		Assert.Equal(Rows("Wins", 1, "1", "0"), Active<MapStats>().wins.text);
	}

	[Fact]
	public void Shop_OffersTwoDealsAndMarksABoughtOneSoldOut()
	{
		Do("open Shop", "wait 0.2");
		// A fresh shop shows only items 0 and 1.
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 28).Where(i => Deals()[i]));

		// Single also asserts that the catalogue holds exactly one such product id.
		string deal = Store.catalogue.Single(p => p.id.EndsWith(".goldgem.combopack2") && p.id.Contains(".0.99.")).id;
		Do("call Shop.MakePurchase " + deal);
		// Without Store.paid, the purchase leaves the starting 100 gold and 3 gems unchanged.
		Assert.Equal((100, 3), (Currency.gold, Currency.gems));
		Store.paid = true;
		try
		{
			Do("call Shop.MakePurchase " + deal, "wait 0.2");
		}
		finally
		{
			// Reset in finally so that later tests start with purchases unpaid.
			Store.paid = false;
		}

		ShopDeals deals = Active<ShopDeals>();
		// The paid deal adds 1000 gold and 225 gems.
		Assert.Equal((1100, 228), (Currency.gold, Currency.gems));
		Assert.Equal(new[] { 0 }, Enumerable.Range(0, 28).Where(i => Deals()[i]));
		Assert.True(deals.outOfStock1.activeSelf);
		Assert.False(deals.outOfStock2.activeSelf);
	}

	[Fact]
	public void ShopDeals_ANewDayClearsSoldOutAndOffersItemZeroAndOneOfTheNextSixUntilThreePurchases()
	{
		// A stored day unlike today makes the shop treat the visit as a new day.
		PlayerPrefs.SetInt("ShopDay", OtherDay());
		PlayerPrefs.SetInt("PurchaseCount", 2);
		PlayerPrefs.SetString("PurchasedIndices", "0,3");
		Do("open Shop", "wait 0.2");

		int[] shown = Enumerable.Range(0, 28).Where(i => Deals()[i]).ToArray();
		Assert.Equal(2, shown.Length);
		Assert.Equal(0, shown[0]);
		Assert.InRange(shown[1], 1, 6);
		Assert.Equal("", PlayerPrefs.GetString("PurchasedIndices"));
		Assert.False(Active<ShopDeals>().outOfStock1.activeSelf);
	}

	[Fact]
	public void ShopDeals_TheSameDayKeepsItsDealsAndTwoPurchasesShowBothSoldOutMarkers()
	{
		// On the same day the stored deals 5 and 9 stay, and because both are already purchased,
		// no item is shown.
		PlayerPrefs.SetInt("ShopDay", DateTime.Now.Day);
		PlayerPrefs.SetInt("ShopDeal1", 5);
		PlayerPrefs.SetInt("ShopDeal2", 9);
		PlayerPrefs.SetString("PurchasedIndices", "5,9");
		Do("open Shop", "wait 0.2");

		ShopDeals deals = Active<ShopDeals>();
		Assert.DoesNotContain(true, Deals());
		Assert.True(deals.outOfStock1.activeSelf && deals.outOfStock2.activeSelf);
		Assert.Equal("5,9", PlayerPrefs.GetString("PurchasedIndices"));
	}

	[Fact]
	public void KitScreens_LoadPopupsUnderTheCanvasClickAfterTheAnimationSpinAndTransition()
	{
		MainMenu menu = Active<MainMenu>();
		Do("open Kit", "call PopupOpener.OpenPopup", "call PlayPopupOpener.OpenPopup");
		Transform canvas = GameObject.Find("Canvas").transform;
		Child(canvas, "Popup(Clone)");
		Transform play = Child(canvas, "PlayPopup(Clone)");
		Assert.Equal(Active<PlayPopupOpener>().starsObtained, play.Cast<Transform>().Count(t => t.gameObject.activeSelf));

		// Console output is captured to detect the click message and is restored in finally.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// The click fires only after the button animation, not within 0.03 s but by 0.13 s.
			Do("call AnimatedButton.OnPointerDown Left", "wait 0.03");
			Assert.DoesNotContain("Button clicked", log.ToString());
			Do("wait 0.1");
			Assert.Contains("Button clicked", log.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}

		Do("call Ricimi.SpinWheel.Spin", "wait 1");
		Transform wheel = GameObject.Find("SpinWheel").transform;
		// One second in, the wheel is still turning, so the angle lies strictly between its start
		// and its stop.
		Assert.InRange(wheel.eulerAngles.z, 1f, 269f);
		Do("call Ricimi.SpinWheel.Spin", "wait 3");
		Assert.Equal(270f, wheel.eulerAngles.z, 3);

		Do("call SceneTransition.PerformTransition", "wait 2");
		Assert.NotSame(menu, Active<MainMenu>());
		Assert.Null(GameObject.Find("Popup(Clone)"));
		// The new scene's scripts alone take the gold of a purchase and an ad's reward.
		Do("call EvolutionScreen.BuyRace 0", "call EvolutionScreen.ConfirmPurchase");
		// The purchase leaves 50 gold, and the ad reward then adds 40.
		Assert.Equal(50, Currency.gold);
		Do("call Ads.AD_VIDEO_BUTTON");
		Assert.Equal(90, Currency.gold);
	}

	[Fact]
	public void Effects_ColorSwapperAlternatesDisabledAndEnabledColours()
	{
		Image image = GameObject.Find("ColorSwapper").GetComponent<Image>();
		Do("call ColorSwapper.SwapColor");
		// The first swap gives mid grey, and the second swap goes back to white.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), image.color);
		Do("call ColorSwapper.SwapColor");
		Assert.Equal(Color.white, image.color);
	}

	[Fact]
	public void Effects_FadeInRedRestartsFromClearAndStopsAtItsMax()
	{
		Image image = GameObject.Find("FadeInRed").GetComponent<Image>();
		// Closing and reopening restarts the fade from near-clear alpha, and two more seconds
		// reach its cap.
		Do("wait 2", "close FadeInRed", "open FadeInRed");
		Assert.InRange(image.color.a, 0f, 0.05f);
		Do("wait 2");
		Assert.InRange(image.color.a, 0.6f, 0.616f);
	}

	[Fact]
	public void Effects_DraggingTheScrollBarMovesEachParallaxLayerByItsFactor()
	{
		Do("type ParallaxController.scroll 0.5");
		ParallaxController parallax = Active<ParallaxController>();
		// At scroll 0.5 the close layer sits 10/3 as far out as the middle one: -6.25 against
		// -1.875.
		Assert.Equal(-1.875f, parallax.middleComponent.transform.position.x, 3);
		Assert.Equal(-6.25f, parallax.closeComponent.transform.position.x, 3);
	}

	[Fact]
	public void BackgroundsDemo_ShowsOneBackgroundAtATimeWrappingBothWays()
	{
		Transform demo = GameObject.Find("BackgroundsDemo").transform;
		// Lists the names of the active direct children of the demo.
		Func<string[]> shown = () => demo.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
		Assert.Equal(new[] { "Forest" }, shown());
		// Stepping back from the first background wraps to Swamp, and ">" wraps forward again to
		// Forest.
		Do("key LeftArrow");
		Assert.Equal(new[] { "Swamp" }, shown());
		Do("click >");
		Assert.Equal(new[] { "Forest" }, shown());
	}
}
