/*
 * Drives the vehicle and level select screens through Host.Run and checks their screen text and
 * saved prefs. Vehicles restarts the host, wipes the prefs file and sets the coin balance before
 * Play opens the vehicle select. Prefs set after that show on the next screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {
	// Starts the game with fresh prefs and goes to the vehicle select.
	static string Vehicles (int coins = 0) {
		Host.Start ();
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("Coin", coins);
		return Host.Run ("click Play");
	}

	[Fact]
	public void BrowsingFollowsTheCar () {
		Assert.Contains ("text TotalCoin: 500\n", Vehicles (500));
		// Prev from the first car shows car2, still locked at 20000. Prev can't be pressed there,
		// nor Next back at car1, so these two ends bound the browsing.
		string car2 = Host.Run ("click Prev");
		Assert.Contains ("image lockIcon: shown", car2);
		Assert.Contains ("text CostText: 20000\n", car2);
		Assert.Contains ("image car_: shown white car2\n", car2);
		Assert.Contains ("button Prev (can't press)\n", car2);
		string car1 = Host.Run ("click Next");
		Assert.Contains ("image car_: shown white car1\n", car1);
		Assert.Contains ("button Next (can't press)\n", car1);
		Assert.Contains ("car2\n", Host.Run ("click car2_bttn"));
		Image bar = GameObject.Find ("spec3").GetComponent<Image> ();
		float before = bar.rectTransform.sizeDelta.x;
		Host.Run ("wait 1");
		// The spec bars move toward car2's values over time, so after a second the width is at
		// least 1 smaller but not below -30.
		Assert.InRange (bar.rectTransform.sizeDelta.x, -30, before - 1);
	}

	[Fact]
	public void BuyingSpendsCoinsOrOpensTheStore () {
		Vehicles (25000);
		Host.Run ("click Prev");
		// 25000 less car2's 20000 leaves 5000, and car2 is saved as owned.
		string bought = Host.Run ("click Buy_bttn");
		Assert.Equal (5000, PlayerPrefs.GetInt ("Coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car2"));
		Assert.Contains ("image lockIcon: hidden", bought);
		Assert.Contains ("text TotalCoin: 5000\n", bought);
		Assert.DoesNotContain ("STORE", bought);

		Vehicles (100);
		Host.Run ("click Prev");
		// Short of the price, Buy opens the store, which the next browse closes and storeBttn
		// opens again.
		Assert.Contains ("text storeTitle: STORE\n", Host.Run ("click Buy_bttn"));
		Assert.DoesNotContain ("STORE", Host.Run ("click Next"));
		Assert.Contains ("text storeTitle: STORE\n", Host.Run ("click storeBttn"));
	}

	[Fact]
	public void ASecondPurchaseIsChargedFromTheLoweredBalance () {
		Vehicles (25000);
		Host.Run ("click Prev");
		Host.Run ("click Buy_bttn");
		Host.Run ("click Next");
		// Pressing Buy on car1 after that leaves the balance at 5000.
		Assert.Contains ("text TotalCoin: 5000\n", Host.Run ("click Buy_bttn"));
		Assert.Equal (5000, PlayerPrefs.GetInt ("Coin"));
	}

	[Fact]
	public void DriveSavesAnUnlockedCarAndBackLeaves () {
		Vehicles ();
		PlayerPrefs.SetInt ("car2", 1);
		Host.Run ("click car2_bttn");
		Assert.StartsWith ("== LevelSelection\n", Host.Run ("click Drive_bttn"));
		Assert.Equal (2, PlayerPrefs.GetInt ("car"));

		// Restarting without DeleteAll keeps the prefs file, so Drive still saves car 2.
		Host.Start ();
		Host.Run ("click Play");
		Host.Run ("click Drive_bttn");
		Assert.Equal (2, PlayerPrefs.GetInt ("car"));
		Host.Run ("click LevelSelection_Back");
		Assert.StartsWith ("== MainMenu\n", Host.Run ("click Back_bttn"));
		Host.Run ("click Play");
		// Escape on the vehicle select leaves to the main menu, as Back_bttn does.
		Assert.StartsWith ("== MainMenu\n", Host.Run ("key Escape"));
	}

	[Fact]
	public void LevelButtonsShowProgressAndPages () {
		Vehicles ();
		PlayerPrefs.SetInt ("LevelCompleted", 2);
		PlayerPrefs.SetInt ("Star_0", 3);
		PlayerPrefs.SetInt ("Medal_0", 1);
		PlayerPrefs.SetInt ("Star_1", 1);
		string page1 = Host.Run ("click Drive_bttn");
		Assert.Contains ("button 3_Level\n", page1);
		Assert.Contains ("button 4_Level (can't press)\n", page1);
		// Star_0 at 3 lights 1_Star2, the third star of level 1, while Star_1 at 1 leaves 2_Star1
		// dark.
		Assert.Contains ("image 1_Star2: shown white\n", page1);
		Assert.Contains ("image 1_Medal: shown white\n", page1);
		Assert.Contains ("image 2_Star1: shown dark\n", page1);
		Assert.DoesNotContain ("11_Level", page1);
		// Page 1 holds level 1 but not 11, and page 2 the reverse.
		string page2 = Host.Run ("click right_bttn");
		Assert.Contains ("button 11_Level (can't press)\n", page2);
		Assert.DoesNotContain ("button 1_Level", page2);
		Assert.Contains ("button 1_Level\n", Host.Run ("click left_bttn"));
	}

	[Fact]
	public void AnUnlockedLevelLoadsAndBackLeaves () {
		Vehicles ();
		Host.Run ("click Drive_bttn");
		// With fresh prefs 2_Level is locked, so pressing it stays on the level select.
		Assert.StartsWith ("== LevelSelection\n", Host.Run ("click 2_Level"));
		Assert.StartsWith ("== Level1\n", Host.Run ("click 1_Level"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));

		Vehicles ();
		Host.Run ("click Drive_bttn");
		Assert.StartsWith ("== Vehicleselect\n", Host.Run ("click LevelSelection_Back"));
		Host.Run ("click Drive_bttn");
		Assert.StartsWith ("== Vehicleselect\n", Host.Run ("key Escape"));
	}
}
