/*
 * Races the game through Play's typed commands and frame stepping. The tests cover the countdown,
 * the first-race tutorial, speed and steering, traffic, the gun, rockets and shield, route
 * changes, pause, game over, revive and audio. Most tests start from prefs holding
 * tutorial_done=1, so the race goes straight to play. Helpers below steer the hero under a chosen
 * item, wait for oncoming items, count gun hits and run on to a crash. Tests read the game's
 * static state, such as GameManager.STATE and DistanceCounterManager.CURRENT_DISTANCE, directly;
 * Play resets it for each new game, and the fixed random seed keeps traffic repeatable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	/// <summary>
	/// Prefs line that skips the tutorial; other prefs lines are appended after it.
	/// </summary>
	const string TUTORIAL_DONE = "tutorial_done=1\n";

	static int Count(string text, string part) {
		// Splitting on part gives one more piece than there are occurrences. For example,
		// "a\nb\na" split on "a" gives 3 pieces, so the count is 2.
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void TheChosenCarRacesAfterTheCountdown() {
		// Car 2 is owned and selected through prefs, and its top speed shows as 1100 once the
		// countdown ends.
		using (Play game = new Play(prefs: TUTORIAL_DONE + "hero_car_2=1\ncar_selected=hero_car_2\n")) {
			string output = game.Run("wait 1.5", "click play_button", "wait 1", "click car_choose_button", "show");
			Assert.Contains("[level] gameplay", output);
			// The two leading spaces and the newline match the hero's own entry in the screen
			// listing, not a longer name that contains it.
			Assert.Contains("  hero_car_2\n", output);
			Assert.Contains("prepare_text: 3", output);
			output = game.Run("wait 3");
			Assert.Contains("MAX_HERO_SPEED -> 1100", output);
			// One beep for each second of the three-second countdown.
			Assert.Equal(3, Count(output, "[sound] countdown_beep\n"));
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", output);
		}
	}

	[Fact]
	public void TheFirstRaceTeachesTiltSpeedGunRocketsAndShieldThenRestoresTheArmory() {
		// No prefs, so the tutorial runs; android: true is passed for the tilt step it starts
		// with.
		using (Play game = new Play(android: true)) {
			string output = game.StartRace() + game.Run("wait 2", "show");
			Assert.Contains("[ShowTutorialPart] -> 1", output);
			Assert.Contains("tut_1_text: Tilt to steer", output);
			Assert.Contains("[ShowTutorialPart] -> 2", game.Run("tilt 0.5", "wait 0.5", "tilt 0", "wait 1.5"));
			Assert.Contains("[ShowTutorialPart] -> 3", game.Run("hold", "wait 3", "release", "wait 1", "show"));
			Assert.Contains("[ShowTutorialPart] -> 4", game.Run("hold gun_btn_unselected", "wait 0.5", "release", "wait 4"));
			// Firing a rocket during the tutorial drops the count to 4. After the tutorial the
			// count is back at 5 and saved.
			Assert.Contains("rockets_num: 4", game.Run("click rocketlauncher_btn_unselected", "show"));
			output = game.Run("wait 13", "show");
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", output);
			Assert.Contains("rockets_num: 5", output);
			Assert.Contains("tutorial_done=1", game.Prefs);
			Assert.Contains("rockets_num=5", game.Prefs);
		}
		// Once the tutorial is marked done, the race never enters the tutorial state.
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			Assert.DoesNotContain("GAME_TUTORIAL", game.StartRace());
		}
	}

	[Fact]
	public void HoldingTheRoadShiftsUpToTopSpeedReleasingSlowsAndTiltSteersWithinTheRoad() {
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			game.StartRace();
			// Holding the gun button does not count as touching the road.
			Assert.DoesNotContain("Touched Started", game.Run("hold gun_btn_unselected", "wait 1", "release"));
			Transform road = Play.Find(Params.ROUTE_CAMERA_NAME).transform;
			float roadY = road.position.y;
			// After one second of holding, the gear shows 3. Three seconds reach gear 5 with the
			// top-speed theme, and three seconds after release it drops back to gear 1.
			Assert.Contains("gear_num: 3", game.Run("hold", "wait 1", "show"));
			string output = game.Run("wait 2", "show");
			Assert.Contains("gear_num: 5", output);
			Assert.Contains("[music] max_engine_theme", output);
			Assert.NotEqual(roadY, road.position.y);
			Assert.Contains("gear_num: 1", game.Run("release", "wait 3", "show"));
			Transform hero = Play.Find("hero_car_0").transform;
			game.Run("tilt 1", "wait 2");
			// Positive tilt moves the hero toward smaller x. Tilt 1 stops near x 79 and tilt -1
			// stops near x 401, the two road edges.
			Assert.InRange(hero.position.x, 78, 80);
			game.Run("tilt -1", "wait 2");
			Assert.InRange(hero.position.x, 400, 402);
		}
	}

	[Fact]
	public void TrafficComesOnceTheRoadIsTouched() {
		using (Play game = new Play(prefs: TUTORIAL_DONE + "shields_num=9\n")) {
			game.StartRace();
			// Traffic does not spawn before the road is touched, even after 5 s.
			Assert.DoesNotContain("[SpawnCars]", game.Run("wait 5"));
			string output = game.Run("hold", "release");
			HeroController hero = Play.Find("hero_car_0").GetComponent<HeroController>();
			HashSet<float> lanes = new HashSet<float>();
			HashSet<string> seen = new HashSet<string>();
			float policeY = float.MaxValue;
			// 3000 frames of 0.02 s each give 60 s of game time.
			for (int frame = 0; frame < 3000; frame++) {
				// The shield is switched on again whenever it lapses, so crashes do not end the
				// race; shields_num=9 supplies the shields.
				if (!hero.Protected) {
					game.Run("click shield_btn_unselected");
				}
				output += game.Run("wait 0.02");
				foreach (GameObject go in Engine.Objects) {
					seen.Add(go.name);
					if (go.name.StartsWith("car_")) {
						lanes.Add(go.transform.position.x);
					}
					if (go.name == "police_car") {
						// policeY starts at float.MaxValue, so a police car's first sighting
						// cannot count as moving up. A rise of more than 1 between frames does.
						if (go.transform.position.y > policeY + 1) {
							seen.Add("police going up");
						}
						policeY = go.transform.position.y;
					}
				}
			}
			// Exactly three distinct x positions among cars means three lanes.
			Assert.Equal(3, lanes.Count);
			// Subset checks that every listed name is among the names seen.
			Assert.Subset(seen, new HashSet<string> { "police_car", "red_light", "enemy_rocket", "police going up", "obstacle_warning", "coin", "raw_coin" });
			Assert.Contains("[sound] sirene", output);
			Assert.Contains("[SpawnCars] ENEMY", output);
		}
	}

	[Fact]
	public void CoinsCountAndACrashEndsTheRaceWithTheCoinsInTheWallet() {
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			game.StartRace();
			game.Run("hold", "release");
			CoinCounterManager counter = Play.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>();
			Assert.True(game.RunUntil(() => GameManager.STATE == GameManager.GameState.GAME_OVER, 120));
			// Each coin log line must match one coin on the counter.
			Assert.Equal(Count(game.Output, "Coin collected by hero"), counter.CoinsNum);
			Assert.True(counter.CoinsNum > 0);
			Assert.Contains("Hero hit by obstacle", game.Output);
			// The payout is coins plus ceil(distance / 50). For example, 12 coins and a distance
			// of 1234 give 12 + 25 = 37.
			int coins = counter.CoinsNum + Mathf.CeilToInt(DistanceCounterManager.CURRENT_DISTANCE / 50f);
			Assert.Contains("coins_value: " + coins + "\n", game.Run("wait 3", "show"));
			Assert.Contains("global_coins=" + (Params.INITIAL_GLOBAL_CASH + coins), game.Prefs);
		}
	}

	// Tilts until the hero is under x.
	static void SteerTo(Play game, Transform hero, float x) {
		// A dead zone of 4 units stops the tilt. A target to the right (dx > 0) needs negative
		// tilt, as the edge checks above show. The search gives up after 5 s.
		game.RunUntil(() => {
			float dx = x - hero.position.x;
			Engine.Tilt(Math.Abs(dx) < 4 ? 0 : dx > 0 ? -0.3f : 0.3f);
			return Math.Abs(dx) < 4;
		}, 5);
	}

	// The next car or obstacle of that name to come on screen.
	static GameObject Oncoming(Play game, string prefix) {
		GameObject item = null;
		game.RunUntil(() => {
			foreach (GameObject go in Engine.Objects) {
				// Only spawned items count, and only those between y 300 and Levels.HEIGHT - 100.
				// When several match, the last one in Engine.Objects wins; the result is null if
				// none appears within 30 s.
				if (go.name.StartsWith(prefix) && go.GetComponent<AbstractSpawnedItem>() != null && go.transform.position.y < Levels.HEIGHT - 100 && go.transform.position.y > 300) {
					item = go;
				}
			}
			return item != null;
		}, 30);
		return item;
	}

	// Fires the gun at the next car of that name until it explodes; returns the hits it took before.
	static int HitsBeforeExploding(Play game, Transform hero, string name) {
		// Releases any earlier hold so the wait for the next car starts with nothing held.
		game.Run("release");
		GameObject car = Oncoming(game, name);
		SteerTo(game, hero, car.transform.position.x);
		game.Run("hold gun_btn_unselected");
		HashSet<GameObject> hits = new HashSet<GameObject>();
		Assert.True(game.RunUntil(() => {
			foreach (GameObject go in Engine.Objects) {
				// Each distinct small explosion object is counted once, however many frames it
				// stays.
				if (go.name == "small_explosion") {
					hits.Add(go);
				}
			}
			return !car.active;
		}, 10));
		// The +1 stands for the hit that finally destroys the car.
		return hits.Count + 1;
	}

	[Fact]
	public void TheGunFiresWhileHeldAndTakesTwoHitsForACarAndThreeForAPoliceCar() {
		using (Play game = new Play(prefs: TUTORIAL_DONE + "shields_num=9\n")) {
			game.StartRace();
			// The shield keeps traffic from ending the race while the gun is aimed.
			game.Run("hold", "release", "click shield_btn_unselected");
			Transform hero = Play.Find("hero_car_0").transform;
			Assert.Equal(2, HitsBeforeExploding(game, hero, "car_"));
			// Destroying a car costs 50 points, while a police car earns 5.
			Assert.Contains("minus_points: -50", game.Run("wait 0.1", "show"));
			Assert.Equal(3, HitsBeforeExploding(game, hero, "police_car"));
			Assert.Contains("plus_points: +5", game.Run("wait 0.1", "show"));
			string output = game.Run("wait 1", "release", "wait 1");
			// The range allows for frame timing at the window's edges.
			Assert.InRange(Count(output, "[sound] explosion3_ok"), 3, 4);
		}
		using (Play game = new Play(prefs: TUTORIAL_DONE + "hero_car_6=1\ncar_selected=hero_car_6\n")) {
			game.StartRace();
			// Car 6 has ammo skill 3, against 1 for car 0, and makes 8 to 9 explosion sounds in
			// one second of firing.
			Assert.InRange(Count(game.Run("hold gun_btn_unselected", "wait 1", "release", "wait 1"), "[sound] explosion3_ok"), 8, 9);
		}
	}

	[Fact]
	public void ARocketDestroysACarAndTheShieldStopsEnemyRocketsWhileItLasts() {
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			game.StartRace();
			game.Run("hold", "release");
			HeroController hero = Play.Find("hero_car_0").GetComponent<HeroController>();
			GameObject car = Oncoming(game, "car_");
			SteerTo(game, hero.transform, car.transform.position.x);
			// One rocket is spent, and the count is saved to prefs at once.
			Assert.Contains("rockets_num: " + (Params.INITIAL_ROCKETS_NUM - 1), game.Run("click rocketlauncher_btn_unselected", "wait 1", "show"));
			Assert.False(car.active);
			Assert.Contains("rockets_num=" + (Params.INITIAL_ROCKETS_NUM - 1), game.Prefs);
			GameObject obstacle = Oncoming(game, "obstacle_");
			SteerTo(game, hero.transform, obstacle.transform.position.x);
			game.Run("click rocketlauncher_btn_unselected", "wait 1");
			Assert.False(obstacle.active);

			game.Run("click shield_btn_unselected");
			Assert.True(hero.Protected);
			GameObject police = Oncoming(game, "police_car");
			SteerTo(game, hero.transform, police.transform.position.x);
			// The hero is under the police car, so an enemy rocket comes. With the shield up, it
			// vanishes while the state stays GAME_PLAY.
			Assert.True(game.RunUntil(() => Play.Find("enemy_rocket") != null, 10));
			GameObject rocket = Play.Find("enemy_rocket");
			Assert.True(game.RunUntil(() => !rocket.active, 5));
			Assert.Equal(GameManager.GameState.GAME_PLAY, GameManager.STATE);
			Assert.True(game.RunUntil(() => !hero.Protected, 14));
			// The shield use has been saved once it lapses.
			Assert.Contains("shields_num=0", game.Prefs);
		}
	}

	[Fact]
	public void EachFifteenHundredTheRouteChangesAndTheRaceSpeedsUp() {
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			game.StartRace();
			// The five routes cycle, so after the last one comes route 0 again.
			RouteCameraManager.Route next = (RouteCameraManager.Route)(((int)RouteCameraManager.ACTIVE_ROUTE + 1) % 5);
			int from = DistanceCounterManager.CURRENT_DISTANCE;
			string output = game.Run("wait 10", "show");
			// 50 steps a second, each going speed / 1200
			float expected = GameManager.CURRENT_HERO_SPEED * 10 / 24;
			// For example, a speed of 600 gives 600 * 10 / 24 = 250 over 10 s, with 1 either way
			// for frame timing.
			Assert.InRange(DistanceCounterManager.CURRENT_DISTANCE - from, expected - 1, expected + 1);
			Assert.Contains("distance_num: " + DistanceCounterManager.CURRENT_DISTANCE + "\n", output);
			// Allows up to 70 s to reach 1500, where the route changes and the speed-up happens.
			Assert.True(game.RunUntil(() => DistanceCounterManager.CURRENT_DISTANCE >= 1500, 70));
			output = game.Run("wait 1", "show");
			Assert.Equal(next, RouteCameraManager.ACTIVE_ROUTE);
			Assert.Contains(next.ToString().ToLower() + "_part", output);
			Assert.Contains("speeding_up_text: Speeding up!", output);
			// The speed-up multiplier and the new spawn time are printed once the speed-up
			// happens.
			Assert.Contains("[SPEEDING UP] SPEED_UP_MULTIPLIER -> 1.1", game.Output);
			Assert.Contains("BASE_SPAWN_CARS_TIME -> 4.2", game.Output);
			Assert.Contains("[sound] level_up", game.Run("wait 1"));
		}
	}

	[Fact]
	public void PauseStopsGameTimeAndResumesRestartsOrLeavesForTheMenu() {
		using (Play game = new Play(android: true, prefs: TUTORIAL_DONE)) {
			game.StartRace();
			// Pausing prints the paused state and the pause music, and swaps pause_btn for
			// resume_button.
			string output = game.Run("click pause_btn", "wait 1", "show");
			Assert.Contains("CURRENT_STATE -> GAME_PAUSED", output);
			Assert.Contains("[music] pause", output);
			Assert.Contains("  resume_button\n", output);
			Assert.DoesNotContain("pause_btn", output);
			int distance = DistanceCounterManager.CURRENT_DISTANCE;
			game.Run("wait 2");
			// Distance stays frozen for 2 s of waiting while paused.
			Assert.Equal(distance, DistanceCounterManager.CURRENT_DISTANCE);
			output = game.Run("click resume_button", "wait 1", "show");
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", output);
			Assert.DoesNotContain("resume_button", output);
			Assert.Contains("pause_btn", output);
			game.Run("wait 1");
			Assert.True(DistanceCounterManager.CURRENT_DISTANCE > distance);
			// On Android the back key toggles pause during a race.
			Assert.Contains("CURRENT_STATE -> GAME_PAUSED", game.Run("back", "wait 1"));
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", game.Run("back", "wait 1"));
			// Back pauses, then restart reloads the gameplay level with a fresh countdown.
			output = game.Run("back", "wait 1", "click pause_restart_button", "show");
			Assert.Contains("[level] gameplay", output);
			Assert.Contains("prepare_text: 3", output);
			output = game.Run("wait 3", "click pause_btn", "wait 1", "click pause_menu_button", "wait 1", "show");
			Assert.Contains("[level] main_menu", output);
			Assert.Contains("play_button", output);
		}
	}

	// Touches the road and races on until the hero crashes.
	static string Crash(Play game) {
		// Records where the output stood, so only what the crash run printed is returned.
		int from = game.Output.Length;
		game.Run("hold", "release");
		Assert.True(game.RunUntil(() => GameManager.STATE == GameManager.GameState.GAME_OVER, 120));
		return game.Output.Substring(from);
	}

	[Fact]
	public void GameOverCountsUpKeepsANewBestWithItsBonusAndLeadsOnward() {
		// With no medkits, game over offers no revive button.
		using (Play game = new Play(prefs: TUTORIAL_DONE + "medkits_num=0\n")) {
			game.StartRace();
			Crash(game);
			int distance = DistanceCounterManager.CURRENT_DISTANCE;
			string counting = game.Run("wait 0.8", "show");
			Assert.DoesNotContain(Params.REVIVE_BUTTON_NAME, counting);
			Assert.Contains("  game_over_menu\n", counting);
			Assert.Contains("distance_value: ", counting);
			// After 0.8 s the distance is still counting up, so its final value is not shown yet.
			Assert.DoesNotContain("distance_value: " + distance + "\n", counting);
			string output = game.Run("wait 2", "show");
			// The bonus for a new best is ceil(distance / 50); for example, a distance of 1234
			// earns 25.
			int bonus = Mathf.CeilToInt(distance / 50f);
			Assert.Contains("distance_value: " + distance + "\n", output);
			Assert.Contains("high_distance_value: " + distance + "\n", output);
			Assert.Contains("distance_bonus_value: " + bonus + "\n", output);
			Assert.Contains("[sound] buy", output);
			Assert.Contains("deco_coin", output);
			Assert.Contains("best_distance=" + distance, game.Prefs);

			Assert.Contains("[level] gameplay", game.Run("click restart_button"));
		}
		// A best of 99999 is not beaten, so it stays and no bonus line shows. Car 2 stays selected
		// through the shop and into the next race.
		using (Play game = new Play(prefs: TUTORIAL_DONE + "best_distance=99999\nhero_car_2=1\ncar_selected=hero_car_2\n")) {
			game.StartRace();
			Crash(game);
			string output = game.Run("wait 3", "show");
			Assert.Contains("high_distance_value: 99999\n", output);
			Assert.DoesNotContain("distance_bonus_value", output);
			Assert.Contains(Params.REVIVE_BUTTON_NAME, output);
			output = game.Run("click shop_button", "wait 1", "show");
			Assert.Contains("[main_menu]", output);
			Assert.Contains("car_choose_text: Play", output);
			Assert.Contains("  hero_car_2\n", output);
			Assert.Contains("MAX_HERO_SPEED -> 1100", game.Run("click car_choose_button", "wait 3"));
			Assert.Contains("car_selected=hero_car_2", game.Prefs);
			Crash(game);
			Assert.Contains("play_button", game.Run("wait 3", "click menu_button", "wait 1", "show"));
		}
	}

	[Fact]
	public void ReviveUsesAMedkitAndTheHeroRacesOnProtectedWhileNoShowsTheTotals() {
		using (Play game = new Play(prefs: TUTORIAL_DONE + "medkits_num=2\n")) {
			game.StartRace();
			Crash(game);
			// The revive screen shows 2, the medkit count.
			Assert.Contains("revives_num: 2", game.Run("wait 3", "click revive_button", "wait 1", "show"));
			HeroController hero = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>().GetHeroController();
			string output = game.Run("click yes_button", "wait 1", "show");
			// Yes spends one medkit. The hero races on protected and fading, with the pause button
			// hidden until the fade ends about 2 s later.
			Assert.Contains("medkits_num=1", game.Prefs);
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", output);
			Assert.True(hero.Protected);
			Assert.True(hero.GetComponent<HeroFadingController>().isTweening);
			Assert.DoesNotContain("pause_btn", output);
			output = game.Run("wait 2.1", "show");
			Assert.Contains("pause_btn", output);
			Assert.Contains("  hero_car_0\n", output);
			Assert.False(hero.Protected);
			Crash(game);
			int distance = DistanceCounterManager.CURRENT_DISTANCE;
			// No leads to the totals with the crash distance, and the medkit count stays at 1.
			output = game.Run("wait 3", "click revive_button", "wait 1", "click no_button", "wait 1", "show");
			Assert.Contains("distance_value: " + distance + "\n", output);
			Assert.Contains("medkits_num=1", game.Prefs);
		}
	}

	[Fact]
	public void EngineThemesFollowTheSpeedAndNothingPlaysWhenMusicAndSoundAreOff() {
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			// The idle theme starts with the race.
			Assert.Contains("[music] idle_engine_theme (loop)", game.StartRace());
			Assert.Contains("[sound] countdown_beep", game.Output);
			string output = game.Run("hold", "wait 3");
			Assert.Contains("[music] acc_engine_theme (loop)\n", output);
			// The top-speed theme starts once during the three seconds of holding; it does not
			// restart every frame.
			Assert.Equal(1, Count(output, "[music] max_engine_theme (loop)\n"));
			// Releasing switches back to idle, and that is the last thing printed.
			Assert.EndsWith("[music] idle_engine_theme (loop)\n", game.Run("release"));
			// Toggles both music and sound from the pause menu; running the same sequence again
			// restores both.
			string[] switchBoth = { "click pause_btn", "wait 0.5", "click music_button", "click sound_button", "click resume_button", "wait 0.5" };
			game.Run(switchBoth);
			output = game.Run("hold", "wait 3", "release", "tilt 0.5", "wait 0.5", "tilt 0");
			Assert.DoesNotContain("[music]", output);
			Assert.DoesNotContain("[sound]", output);
			Assert.Contains("music_enabled=0", game.Prefs);
			Assert.Contains("sound_enabled=0", game.Prefs);
			game.Run(switchBoth);
			output = game.Run("hold", "wait 3", "release", "tilt -0.5", "wait 0.5");
			Assert.Contains("[music] acc_engine_theme (loop)\n", output);
			Assert.Contains("[sound] breaks", output);
			Assert.Contains("music_enabled=1", game.Prefs);
			Assert.Contains("sound_enabled=1", game.Prefs);
		}
		// With both off from the start, a whole race to the crash prints no audio line.
		using (Play game = new Play(prefs: TUTORIAL_DONE + "music_enabled=0\nsound_enabled=0\n")) {
			game.StartRace();
			string output = Crash(game);
			Assert.Contains("Hero hit by", output);
			Assert.DoesNotContain("[music]", game.Output);
			Assert.DoesNotContain("[sound]", game.Output);
		}
	}

	[Fact]
	public void SteeringIntoACarOrUnderAPoliceCarsRocketAlsoEndsTheRace() {
		foreach (string name in new[] { "car_", "police_car" }) {
			// Seed 2 is used for both runs. The police run switches the shield on first, and the
			// car run passes an empty command in its place.
			using (Play game = new Play(seed: 2, prefs: TUTORIAL_DONE)) {
				game.StartRace();
				game.Run("hold", "release", name == "car_" ? "" : "click shield_btn_unselected");
				SteerTo(game, Play.Find("hero_car_0").transform, Oncoming(game, name).transform.position.x);
				Assert.True(game.RunUntil(() => GameManager.STATE == GameManager.GameState.GAME_OVER, 20));
				// The last "Hero hit" line names what ended the race.
				Assert.Equal(name == "car_" ? "Hero hit by another car" : "Hero hit by enemy rocket", game.Output.Split('\n').Last(l => l.StartsWith("Hero hit")));
			}
		}
	}
}
