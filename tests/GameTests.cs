using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	public GameTests() {
		// Every static of the game and the stand-ins starts again, as on a fresh install.
		foreach (Type type in typeof(MainMenu).Assembly.GetTypes()) {
			type.TypeInitializer?.Invoke(null, null);
		}
		Globe.loadName = null;
	}

	[Fact]
	public void GoldIsSpentFromGoldFirstThenOfferPointsAndNeverBeyondTheBalance() {
		DataBinding.SetInt("gold", 100);
		DataBinding.SetInt("dmtotal", 80);
		DataBinding.SetInt("dmconsumed", 20);
		Assert.Equal(160, MainMenu.GetCurGold());
		MainMenu.SpendGold(30);
		Assert.Equal((70, 20), (DataBinding.GetInt("gold"), DataBinding.GetInt("dmconsumed")));
		MainMenu.SpendGold(100);
		Assert.Equal((0, 50), (DataBinding.GetInt("gold"), DataBinding.GetInt("dmconsumed")));
		MainMenu.SpendGold(31);
		Assert.Equal(30, MainMenu.GetCurGold());
		MainMenu.AddGold(5);
		Assert.Equal(5, DataBinding.GetInt("gold"));
	}

	[Fact]
	public void StagesNeedTheirStarsAndLockedLevelsCountNone() {
		Assert.Equal(new[] { 0, 30, 80, 130, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(MainMenu.GetUnlockNum));
		for (int i = 1; i <= 60; i++) {
			DataBinding.SetInt("LevelRate" + i, -1);
		}
		DataBinding.SetInt("LevelRate1", 3);
		DataBinding.SetInt("LevelRate60", 2);
		Assert.Equal(5, MainMenu.GetXingNum());
	}
}
