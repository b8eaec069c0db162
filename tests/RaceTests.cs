using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests {
	const string TUTORIAL_DONE = "tutorial_done=1\n";

	static int Count(string text, string part) {
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void TheChosenCarRacesAfterTheCountdown() {
		using (Play game = new Play(prefs: TUTORIAL_DONE + "hero_car_2=1\ncar_selected=hero_car_2\n")) {
			string output = game.Run("wait 1.5", "click play_button", "wait 1", "click car_choose_button", "show");
			Assert.Contains("[level] gameplay", output);
			Assert.Contains("  hero_car_2\n", output);
			Assert.Contains("prepare_text: 3", output);
			output = game.Run("wait 3");
			Assert.Contains("MAX_HERO_SPEED -> 1100", output);
			Assert.Equal(3, Count(output, "[sound] countdown_beep\n"));
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", output);
			Assert.Equal(0, Engine.Errors);
		}
	}

	[Fact]
	public void TheFirstRaceTeachesTiltSpeedGunRocketsAndShieldThenRestoresTheArmory() {
		using (Play game = new Play(android: true)) {
			string output = game.StartRace() + game.Run("wait 2", "show");
			Assert.Contains("[ShowTutorialPart] -> 1", output);
			Assert.Contains("tut_1_text: Tilt to steer", output);
			Assert.Contains("[ShowTutorialPart] -> 2", game.Run("tilt 0.5", "wait 0.5", "tilt 0", "wait 1.5"));
			Assert.Contains("[ShowTutorialPart] -> 3", game.Run("hold", "wait 3", "release", "wait 1", "show"));
			Assert.Contains("[ShowTutorialPart] -> 4", game.Run("hold gun_btn_unselected", "wait 0.5", "release", "wait 4"));
			Assert.Contains("rockets_num: 4", game.Run("click rocketlauncher_btn_unselected", "show"));
			output = game.Run("wait 13", "show");
			Assert.Contains("CURRENT_STATE -> GAME_PLAY", output);
			Assert.Contains("rockets_num: 5", output);
			Assert.Contains("tutorial_done=1", game.Prefs);
			Assert.Contains("rockets_num=5", game.Prefs);
		}
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			Assert.DoesNotContain("GAME_TUTORIAL", game.StartRace());
		}
	}

	[Fact]
	public void HoldingTheRoadShiftsUpToTopSpeedReleasingSlowsAndTiltSteersWithinTheRoad() {
		using (Play game = new Play(prefs: TUTORIAL_DONE)) {
			game.StartRace();
			Assert.DoesNotContain("Touched Started", game.Run("hold gun_btn_unselected", "wait 1", "release"));
			Transform road = Play.Find(Params.ROUTE_CAMERA_NAME).transform;
			float roadY = road.position.y;
			Assert.Contains("gear_num: 3", game.Run("hold", "wait 1", "show"));
			string output = game.Run("wait 2", "show");
			Assert.Contains("gear_num: 5", output);
			Assert.Contains("[music] max_engine_theme", output);
			Assert.NotEqual(roadY, road.position.y);
			Assert.Contains("gear_num: 1", game.Run("release", "wait 3", "show"));
			Transform hero = Play.Find("hero_car_0").transform;
			game.Run("tilt 1", "wait 2");
			Assert.InRange(hero.position.x, 78, 80);
			game.Run("tilt -1", "wait 2");
			Assert.InRange(hero.position.x, 400, 402);
		}
	}

	[Fact]
	public void TrafficComesOnceTheRoadIsTouched() {
		using (Play game = new Play(prefs: TUTORIAL_DONE + "shields_num=9\n")) {
			game.StartRace();
			Assert.DoesNotContain("[SpawnCars]", game.Run("wait 5"));
			string output = game.Run("hold", "release");
			HeroController hero = Play.Find("hero_car_0").GetComponent<HeroController>();
			HashSet<float> lanes = new HashSet<float>();
			HashSet<string> seen = new HashSet<string>();
			float policeY = float.MaxValue;
			for (int frame = 0; frame < 3000; frame++) {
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
						if (go.transform.position.y > policeY + 1) {
							seen.Add("police going up");
						}
						policeY = go.transform.position.y;
					}
				}
			}
			Assert.Equal(3, lanes.Count);
			Assert.Subset(seen, new HashSet<string> { "police_car", "red_light", "enemy_rocket", "police going up", "obstacle_warning", "coin", "raw_coin" });
			Assert.Contains("[sound] sirene", output);
			Assert.Contains("[SpawnCars] ENEMY", output);
		}
	}
}
