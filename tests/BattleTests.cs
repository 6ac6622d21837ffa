/*
 * Each test runs a fresh form through Game.Play, taps through the menus and checks the form's
 * fields and its last frame. Kill shoots the current target, colour posloupnost[shotId] + 1
 * dragged the shotWay way, so a run of kills never loses. Tests passing true keep the file that
 * Game.Save wrote.
 */
using System.Drawing;
using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class BattleTests
	{
		[Fact]
		public void AKillRemovesTheSoldierScoresByTierAndMovesTheTarget()
		{
			// Knights unlock at level 14.
			Game.Save(0, 14);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 132);
				// Each right-arrow tap on the enemy row (y 127) raises the enemy by one, from 0 to
				// 1 to 2.
				g.Tap(206, 127);
				g.Tap(206, 127);
				g.Tap(170, 277);
				g.WaitForPlay();
				g.Kill();
				// Classic goes red down, then blue up, so the next target is blue (1) going up
				// (1).
				Assert.Equal(7, g.Soldiers(1));
				Assert.Equal(150, g.gScore);
				Assert.Equal(49, g.gAlive);
				Assert.Equal(1, g.posloupnost[g.shotId]);
				Assert.Equal(1, g.shotWay);
			}, true);
		}

		[Fact]
		public void AWrongColourOrDirectionLosesAndRetryStartsAgain()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				// Classic starts with red down.
				g.Shoot(2, 0, g.distValue, false);
				// Shooting blue down while the target is red down lands on the loss screen 2, and
				// no soldier is killed.
				Assert.Equal(2, g.curScreen);
				Assert.Equal(50, g.gAlive);
				// Retry, then red up fails on direction; a loss gets no time bonus.
				g.Tap(170, 277);
				g.WaitForPlay();
				g.Shoot(1, 1, g.distValue, false);
				Assert.Equal(2, g.curScreen);
				Assert.Equal(0, g.timeBonus);
			});
		}

		[Fact]
		public void AfterEightKillsEachKillIsReplaced()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				for (int k = 0; k < 12; k++)
					g.Kill();
				Assert.Equal(9, g.Soldiers(1) + g.Soldiers(2));
			});
		}

		[Fact]
		public void TheClockRunningOutLoses()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				// Wait pumps the timer for up to 3 s until the loss screen shows.
				g.gTime = 1;
				g.Wait(() => g.curScreen == 2, 3000);
				Assert.Equal(2, g.curScreen);
				Assert.Equal(50, g.gAlive);
			});
		}

		[Fact]
		public void AWinAddsTheTimeBonusRaisesTheHighScoreAndShowsTheSums()
		{
			Game.Save(0, 14);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 132);
				// The enemy row's left arrow wraps from 0 to 2.
				g.Tap(34, 127);
				g.Tap(170, 277);
				g.WaitForPlay();
				for (int k = 0; k < 50; k++)
					g.Kill();
				Assert.Equal(2, g.curScreen);
				Assert.True(g.gTime > 0);
				Assert.Equal(300 * g.gTime, g.timeBonus);
				// The last kill ends the game without points of its own.
				Assert.Equal(49 * 150 + g.timeBonus, g.gScore);
				Assert.Equal(g.gScore, g.hiScore[0]);
				Assert.True(g.isRecord);
				// 49 scoring kills at 150 give 7350. Shows compares this exact text, drawn on the
				// pergamen, with the frame.
				string text = "Enemies survived: 0/50\nGame score: 7350\nTime bonus: " + g.timeBonus + "\n\nTotal score: " + g.gScore + "\nNew highscore!\n";
				Rectangle area = new Rectangle(24, 75, 192, 130);
				Assert.True(g.Shows(g.pergamen, area, () => g.gxOff.DrawString(text, g.dlgTextFont, g.dlgTextBrush, area)));
			}, true);
		}

		[Fact]
		public void QuickBackAndForthDragQueuesTheCellOnceAndTheNextFrameShowsItsArrow()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				Rectangle cell = g.Cell(1);
				int x = cell.Left + 20;
				int y = cell.Top + 20;
				// Eighty crossings of the drag distance must queue the cell only once (redrawCount
				// 1). The next frame then shows the arrow smer[0] in that cell.
				g.Down(x, y);
				for (int k = 0; k < 40; k++)
				{
					g.MoveTo(x, y + g.distValue);
					g.MoveTo(x, y);
				}
				g.MoveTo(x, y + g.distValue);
				Assert.Equal(1, g.redrawCount);
				g.Wait(() => g.redrawCount == 0, 1000);
				Assert.Equal(g.smer[0].GetPixel(0, 0), g.bmpOff.GetPixel(cell.Left + 25, cell.Top + 33));
				g.Up(x, y + g.distValue);
				Assert.Equal(49, g.gAlive);
			});
		}

		[Fact]
		public void QuitAsksAndNoReturnsToTheBattleYesToTheMenu()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				// Quit opens screen 3; 170,277 answers no, and 69,277 answers yes and opens the
				// menu.
				g.Tap(120, 290);
				Assert.Equal(3, g.curScreen);
				g.Tap(170, 277);
				Assert.Equal(0, g.curScreen);
				g.Tap(120, 290);
				g.Tap(69, 277);
				Assert.Equal(4, g.curScreen);
			});
		}

		[Fact]
		public void APauseKeepsItsTimeOffTheClock()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				int time = g.gTime;
				g.Blur();
				Assert.Equal(5, g.curScreen);
				// After a 2.5 s pause, the clock may lose at most one second.
				g.Pass(2500);
				g.Tap(170, 277);
				Assert.Equal(0, g.curScreen);
				g.Pass(300);
				Assert.True(g.gTime >= time - 1, g.gTime + " of " + time);
				// Frames run fast again: each kill is repainted at once.
				for (int k = 0; k < 3; k++)
				{
					g.Kill();
					g.Pass(100);
					Assert.Equal(0, g.redrawCount);
				}
			});
		}

		[Fact]
		public void AKeyTogglesTheFpsCounter()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				g.Key();
				g.Pass(200);
				Assert.Equal(Color.Black.ToArgb(), g.bmpOff.GetPixel(1, 1).ToArgb());
				g.Key();
				g.Pass(200);
				Assert.Equal(g.infobar.GetPixel(1, 1), g.bmpOff.GetPixel(1, 1));
			});
		}
	}
}
