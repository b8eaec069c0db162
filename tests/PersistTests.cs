/*
 * Writes progress through PersistManager in a fresh game, has Engine reload the prefs, and checks
 * that each value comes back as set or as its starting value plus the change.
 */
using UnityEngine;
using Xunit;

public class PersistTests {
	[Fact]
	public void SavedProgressIsReadBackFromThePrefsFileWhenItIsLoadedAnew() {
		using (Play game = new Play()) {
			PersistManager.AddGlobalCoins(-100);
			PersistManager.BuyCar("hero_car_3");
			PersistManager.SelectCar("hero_car_3");
			PersistManager.AddRockets(10);
			PersistManager.AddShields(2);
			PersistManager.AddMedkits(3);
			PersistManager.SetBestDistance(1234);
			// The asserts run after the reload, so they check values read back, not only the
			// values just written.
			Engine.ReloadPrefs();

			Assert.Equal(Params.INITIAL_GLOBAL_CASH - 100, PersistManager.GetGlobalCoins());
			Assert.True(PersistManager.IsCarBought("hero_car_3"));
			Assert.False(PersistManager.IsCarBought("hero_car_4"));
			Assert.True(PersistManager.IsCarSelected("hero_car_3"));
			Assert.Equal(Params.INITIAL_ROCKETS_NUM + 10, PersistManager.GetRockets());
			Assert.Equal(Params.INITIAL_SHIELDS_NUM + 2, PersistManager.GetShields());
			Assert.Equal(Params.INITIAL_MEDKITS_NUM + 3, PersistManager.GetMedkits());
			Assert.Equal(1234, PersistManager.GetBestDistance());
		}
	}
}
