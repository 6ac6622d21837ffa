/*
 * The option-screen tests tap the arrows and buttons of Skirmish (10), Settings (11), Tutorial and
 * Authors. They check the values, the drawn rows and where each screen leads.
 */
using System.IO;
using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class ScreenTests
	{
		[Fact]
		public void SkirmishOptionsWrapAndLockedOnesKeepPlayShut()
		{
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 132);
				Assert.Equal(10, g.curScreen);
				// Rows: mode, location, enemy, count; left arrow down, right arrow up.
				int[] lowest = {0, 0, 0, 50};
				int[] highest = {6, 6, 2, 300};
				for (int row = 0; row <= 3; row++)
				{
					// From its lowest value the left arrow wraps to the highest, and the right
					// arrow wraps back.
					g.Tap(34, 97 + row * 15);
					Assert.Equal(highest[row], new[] {g.fMode, g.fLocation, g.fEnemy, g.fAlive}[row]);
					g.Tap(206, 97 + row * 15);
					Assert.Equal(lowest[row], new[] {g.fMode, g.fLocation, g.fEnemy, g.fAlive}[row]);
				}
				// With maxLevel 0, enemy 1 is locked, so Play stays shut. Two more raises wrap the
				// enemy to 0, and the count goes to 100.
				g.Tap(206, 127);
				Assert.True(g.ShowsRow(3, "Enemy: Locked"));
				g.Tap(170, 277);
				Assert.Equal(10, g.curScreen);
				g.Tap(206, 127);
				g.Tap(206, 127);
				g.Tap(206, 142);
				g.Tap(170, 277);
				Assert.Equal(1, g.curScreen);
				Assert.True(g.isFree);
				Assert.Equal(100, g.gAlive);
			});
		}

		[Fact]
		public void MinDragWrapsOkSavesItAndDragsMustReachIt()
		{
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 184);
				Assert.Equal(11, g.curScreen);
				// The value moves in steps of 5 from 20. Three left taps reach 5, a fourth wraps
				// to 40, a right tap wraps back to 5, and five more reach 30.
				for (int k = 0; k < 3; k++)
					g.Tap(34, 142);
				Assert.Equal(5, g.distValue);
				g.Tap(34, 142);
				Assert.Equal(40, g.distValue);
				g.Tap(206, 142);
				Assert.Equal(5, g.distValue);
				for (int k = 0; k < 5; k++)
					g.Tap(206, 142);
				Assert.True(g.ShowsRow(4, "Min. drag: 30px"));
				g.Tap(170, 277);
				Assert.Equal(4, g.curScreen);
				Assert.Equal("30", File.ReadAllLines("userdata.dat")[9]);
				g.Tap(117, 132);
				g.Tap(170, 277);
				g.WaitForPlay();
				// A 29 px drag is too short and changes nothing, while a 30 px drag kills.
				g.Shoot(1, 0, 29, false);
				Assert.Equal(50, g.gAlive);
				Assert.Equal(0, g.curScreen);
				g.Shoot(1, 0, 30, false);
				Assert.Equal(49, g.gAlive);
			});
		}

		[Fact]
		public void TutorialAndAuthorsPagesWalkBothWaysAndBothEndsLeadToTheMenu()
		{
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 236);
				Assert.Equal("tutor1", g.whichDialog);
				for (int page = 2; page <= 15; page++)
				{
					g.Tap(170, 277);
					Assert.Equal("tutor" + page, g.whichDialog);
				}
				// Going back from tutor15 gives tutor14, and two forward taps pass the last page
				// into the menu.
				g.Tap(69, 277);
				Assert.Equal("tutor14", g.whichDialog);
				g.Tap(170, 277);
				g.Tap(170, 277);
				Assert.Equal(4, g.curScreen);
				g.Tap(117, 236);
				g.Tap(69, 277);
				Assert.Equal(4, g.curScreen);
				g.Tap(117, 288);
				Assert.Equal("about1", g.whichDialog);
				g.Tap(170, 277);
				Assert.Equal("about2", g.whichDialog);
				g.Tap(69, 277);
				Assert.Equal("about1", g.whichDialog);
				g.Tap(69, 277);
				Assert.Equal(4, g.curScreen);
				g.Tap(117, 288);
				g.Tap(170, 277);
				g.Tap(170, 277);
				Assert.Equal(4, g.curScreen);
			});
		}
	}
}
