/*
 * Drives the menus end to end through Play. Each test starts a fresh game with its own prefs text,
 * types clicks, waits and back presses, and then reads what the commands printed or what the prefs
 * file holds. The two helpers split printed text into trimmed lines and wrap the click, one-second
 * wait and show sequence that a screen change needs before its buttons can be checked. Coin
 * balances start from prefs lines such as global_coins=1000, so each price and balance below can
 * be traced from that starting text.
 */
using System;
using System.Linq;
using Xunit;

// The splash, the main menu and the shop, driven by typed commands as a player drives them.
public class MenuTests {
	// What the commands printed, a line each, trimmed.
	static string[] Lines(string printed) {
		// Trimming lets an indented screen entry such as "  play_button" match the bare name in
		// the Contains checks.
		return printed.Split('\n').Select(l => l.Trim()).ToArray();
	}

	// Clicks a button, lets the next screen slide in, and shows it.
	static string[] Go(Play game, string button) {
		return Lines(game.Run("click " + button, "wait 1", "show"));
	}

	[Fact]
	public void SplashSetsUpTheGameAndAfterASecondLoadsTheMainMenuWithItsTheme() {
		using (Play game = new Play()) {
			// At 0.9 s the splash is still up. The next 0.2 s brings the total to 1.1 s, past the
			// one-second mark, so the following show lists the main menu and its theme.
			string[] splash = Lines(game.Run("wait 0.9", "show"));
			Assert.Contains("[PortingHelper] RES -> RES_AND_SD | TABLET -> False | RESCALE_MULTIPLIER -> 1", Lines(game.Output));
			Assert.Contains("[splash]", splash);
			Assert.Contains("splash_logo", splash);
			Assert.Contains("loading_text: Loading...", splash);
			string[] menu = Lines(game.Run("wait 0.2", "show"));
			Assert.Contains("[music] menu_theme (loop)", menu);
			Assert.Contains("[main_menu]", menu);
			Assert.Contains("play_button", menu);
		}
		// A fresh game with music switched off in its prefs prints no music line over the same 1.5
		// s.
		using (Play game = new Play(prefs: "music_enabled=0\n")) {
			Assert.DoesNotContain("[music]", game.Run("wait 1.5"));
		}
	}

	[Fact]
	public void EachMenuScreenSlidesInAndHasItsWayBack() {
		using (Play game = new Play()) {
			game.Run("wait 1.5");
			string[] shop = Go(game, "play_button");
			Assert.Contains("car_choose_text: Play", shop);
			Assert.DoesNotContain("play_button", shop);
			// exit_button belongs to the main menu, so clicking it in the shop only prints that it
			// is missing; shop_back_button then returns to the menu.
			string[] menu = Lines(game.Run("click exit_button", "click shop_back_button", "wait 1", "show"));
			Assert.Contains("no exit_button on the screen", menu);
			Assert.Contains("play_button", menu);
			Assert.DoesNotContain("car_choose_button", menu);
			string[] options = Go(game, "options_button");
			Assert.Contains("rate_us_button", options);
			Assert.DoesNotContain("play_button", options);
			Assert.Contains("play_button", Go(game, "options_back_button"));
			Assert.Contains("fb_button", Go(game, "free_coins_button"));
			Assert.Contains("car_choose_button", Go(game, "free_coins_back_button"));
			// Car 1 costs 500, and a fresh wallet holds less (the like test shows it starts at
			// 300), so choosing it opens the not-enough-coins screen.
			game.Run("click arrow_right");
			string[] noCoins = Go(game, "car_choose_button");
			Assert.Contains("no_coins_text: Not enough coins", noCoins);
			Assert.DoesNotContain("car_choose_button", noCoins);
			Assert.Contains("fb_button", Go(game, "get_coins_button"));
			// The route is walked again from the free-coins screen, stepping to car 1 once more,
			// so the no-coins screen is reached a second time and its own back button can be
			// checked.
			game.Run("click free_coins_back_button", "wait 1", "click arrow_right", "click car_choose_button", "wait 1");
			Assert.Contains("car_choose_button", Go(game, "no_coins_back_button"));
			game.Run("click shop_back_button", "wait 1");
			// This game was started without android: true, so the back key does not quit from the
			// main menu; exit_button does.
			Assert.DoesNotContain("Application.Quit", game.Run("back"));
			Assert.Contains("Application.Quit", game.Run("click exit_button"));
		}
	}

	[Fact]
	public void CarsShowTheirStatsAndAreBoughtAndSelectedForCoins() {
		// With 1000 coins, buying car 1 for 500 leaves 500, which is too little for car 2 at 1000.
		using (Play game = new Play(prefs: "global_coins=1000\n")) {
			game.Run("wait 1.5", "click play_button", "wait 1");
			// Expected skill levels, indexed by car number. Each array holds 8 entries, so they
			// must grow with ShopController.CARS_NUM.
			int[] ammo = { 1, 1, 1, 2, 2, 2, 3, 3 };
			int[] acceleration = { 1, 2, 2, 2, 3, 3, 3, 3 };
			int[] deceleration = { 1, 1, 2, 2, 2, 3, 2, 3 };
			for (int i = 0; i < ShopController.CARS_NUM; i++) {
				// Shows the current car, then steps right. At car 7 there is no arrow_right, so
				// the last click only reports the missing button and the shop stays on car 7.
				string[] car = Lines(game.Run("show", "click arrow_right"));
				Assert.Equal("hero_car_" + i, Assert.Single(car, l => l.StartsWith("hero_car_")));
				Assert.Equal("ammo_skill_value_" + ammo[i], Assert.Single(car, l => l.StartsWith("ammo_skill")));
				Assert.Equal("acceleration_skill_value_" + acceleration[i], Assert.Single(car, l => l.StartsWith("acceleration_skill")));
				Assert.Equal("deceleration_skill_value_" + deceleration[i], Assert.Single(car, l => l.StartsWith("deceleration_skill")));
				// Car 0 shows no price line; car i costs 500 * i, so car 3 costs 1500.
				Assert.Equal(i == 0 ? null : "car_price_value: " + 500 * i, car.FirstOrDefault(l => l.StartsWith("car_price")));
				Assert.Equal(i > 0, car.Contains("arrow_left"));
				Assert.Equal(i < 7, car.Contains("arrow_right"));
			}
			// Six left steps from car 7 land on car 1, the 500-coin car.
			game.Run(Enumerable.Repeat("click arrow_left", 6).ToArray());
			string[] bought = Lines(game.Run("click car_choose_button", "show"));
			Assert.Contains("global_coins_num: 500", bought);
			Assert.Contains("car_choose_text: Select", bought);
			Assert.DoesNotContain("car_price_value: 500", bought);
			// A second click on the car just bought selects it, and the label turns from Select to
			// Play.
			Assert.Contains("car_choose_text: Play", Lines(game.Run("click car_choose_button", "show")));
			Assert.Contains("no_coins_text: Not enough coins", Lines(game.Run("click arrow_right", "click car_choose_button", "wait 1", "show")));
			string[] shop = Go(game, "no_coins_back_button");
			// Back from the no-coins screen, the shop shows the selected car 1 rather than car 2,
			// the car it was trying to buy.
			Assert.Contains("hero_car_1", shop);
			Assert.Contains("car_choose_text: Play", shop);
			string[] prefs = Lines(game.Prefs);
			Assert.Contains("global_coins=500", prefs);
			Assert.Contains("hero_car_1=1", prefs);
			Assert.Contains("car_selected=hero_car_1", prefs);
		}
	}

	[Fact]
	public void ItemsAreBoughtForTheirPricesAndKept() {
		// 400 coins pay exactly for one rocket buy (100), one shield (200) and one medkit (100),
		// leaving 0 for the fourth buy.
		using (Play game = new Play(prefs: "global_coins=400\n")) {
			game.Run("wait 1.5", "click shop_button", "wait 1", "click items_tab_button");
			string[] items = Lines(game.Run("show"));
			Assert.Contains("rockets_price_value: 100", items);
			Assert.Contains("shields_price_value: 200", items);
			Assert.Contains("medkits_price_value: 100", items);
			Assert.DoesNotContain("car_choose_button", items);
			items = Lines(game.Run("click buy_rocket_button", "click buy_shield_button", "click buy_medkit_button", "show"));
			Assert.Contains("global_coins_num: 0", items);
			Assert.Contains("rockets_num: 15", items);
			Assert.Contains("shields_num: 2", items);
			Assert.Contains("medkits_num: 2", items);
			Assert.Contains("no_coins_text: Not enough coins", Go(game, "buy_rocket_button"));
			string[] prefs = Lines(game.Prefs);
			Assert.Contains("global_coins=0", prefs);
			Assert.Contains("rockets_num=15", prefs);
			Assert.Contains("shields_num=2", prefs);
			Assert.Contains("medkits_num=2", prefs);
		}
	}

	[Fact]
	public void LikeGivesCoinsOnceAndTheLinksOpen() {
		using (Play game = new Play()) {
			game.Run("wait 1.5", "click options_button", "wait 1");
			string links = game.Run("click like_us_button", "click rate_us_button");
			Assert.Contains("Application.OpenURL " + FacebookController.FAN_PAGE, links);
			Assert.Contains("Application.OpenURL " + RateController.RATE_LINK, links);
			game.Run("click options_back_button", "wait 1");
			Assert.Contains("free_coins_button1", Go(game, "shop_button"));
			game.Run("click free_coins_button1", "wait 1");
			// Two clicks on fb_button must open the fan page once; Single fails if the second
			// click opens it again.
			string liked = game.Run("click fb_button", "click fb_button");
			Assert.Single(Lines(liked), "Application.OpenURL " + FacebookController.FAN_PAGE);
			Assert.Contains("like_given=1", Lines(game.Prefs));
			// 300 is the fresh wallet. Together with the 600 shown in the shop below, these
			// asserts hold only if LIKEUS_COIN_AWARD is 300.
			Assert.Contains("global_coins=" + (300 + Params.LIKEUS_COIN_AWARD), Lines(game.Prefs));
			string[] shop = Go(game, "free_coins_back_button");
			Assert.Contains("global_coins_num: 600", shop);
			Assert.DoesNotContain("free_coins_button1", shop);
			Assert.DoesNotContain("free_coins_button2", Lines(game.Run("click items_tab_button", "show")));
			Assert.Equal(10f, UnityEngine.GameObject.Find("fb_button").transform.localPosition.z);
		}
	}

	[Fact]
	public void BackKeyStepsBackToTheMenuAndThenQuits() {
		// android: true makes the back key act. Each press goes back one screen: shop, options and
		// free coins each lead back, and no coins returns to the shop. A final press in the main
		// menu quits.
		using (Play game = new Play(android: true)) {
			game.Run("wait 1.5", "click shop_button", "wait 1");
			Assert.Contains("play_button", Lines(game.Run("back", "wait 1", "show")));
			game.Run("click options_button", "wait 1");
			Assert.Contains("play_button", Lines(game.Run("back", "wait 1", "show")));
			game.Run("click free_coins_button", "wait 1");
			Assert.Contains("car_choose_button", Lines(game.Run("back", "wait 1", "show")));
			game.Run("click arrow_right", "click car_choose_button", "wait 1");
			string[] shop = Lines(game.Run("back", "wait 1", "show"));
			Assert.Contains("car_choose_button", shop);
			Assert.DoesNotContain("no_coins_back_button", shop);
			Assert.Contains("play_button", Lines(game.Run("back", "wait 1", "show")));
			Assert.Contains("Application.Quit", game.Run("back"));
		}
	}
}
