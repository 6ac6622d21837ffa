using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class ModeTests
	{
		// Skirmish modes in the order of the mode arrow, each with its first targets as its
		// tutorial page gives them (Swarming past where it parts from Color count):
		// R red, B blue; d down, u up, r right, l left.
		static readonly string[,] modes =
		{
			{"Classic", "RdBuRdBuRdBuRdBu"},
			{"Directions", "RdBuRdBdRuBuRdBd"},
			{"Inverted", "RuBdRuBdRuBdRuBd"},
			{"Swarming", "RdBuRdRdBuBuRdRdBuBuRdRdRdBuBuBu"},
			{"Color count", "RdBuRdRdBuBuRdRd"},
			{"Sideways", "RrBlRrBlRrBlRrBl"},
			{"Chaos", "RdBuRdBuRdBuRdBu"},
		};

		[Fact]
		public void EachSkirmishModeShowsItsNameAndPlaysItsRules()
		{
			Game.Save(0, 6);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 132);
				for (int m = 0; m <= 6; m++)
				{
					Assert.True(g.ShowsRow(1, "Mode: " + modes[m, 0]), modes[m, 0]);
					g.Tap(170, 277);
					g.WaitForPlay();
					string targets = modes[m, 1];
					for (int k = 0; k < targets.Length; k += 2)
					{
						int alive = g.gAlive;
						g.Shoot(targets[k] == 'R' ? 1 : 2, "dr".IndexOf(targets[k + 1]) >= 0 ? 0 : 1, g.distValue, "rl".IndexOf(targets[k + 1]) >= 0);
						Assert.True(g.curScreen == 0 && g.gAlive == alive - 1, modes[m, 0] + " kill " + k / 2);
					}
					// Directions wraps its 20-step sequence.
					if (m == 1)
					{
						for (int k = 0; k < 16; k++)
							g.Kill();
						Assert.Equal(0, g.curScreen);
						Assert.Equal(50 - 24, g.gAlive);
						Assert.Equal(4, g.shotId);
					}
					g.Tap(120, 290);
					g.Tap(69, 277);
					g.Tap(117, 132);
					g.Tap(206, 97);
				}
			}, true);
		}

		[Fact]
		public void InvertedLosesOnTheClassicDirection()
		{
			Game.Save(0, 6);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 132);
				g.Tap(206, 97);
				g.Tap(206, 97);
				g.Tap(170, 277);
				g.WaitForPlay();
				g.Shoot(1, 0, g.distValue, false);
				Assert.Equal(2, g.curScreen);
				Assert.Equal(50, g.gAlive);
			}, true);
		}
	}
}
