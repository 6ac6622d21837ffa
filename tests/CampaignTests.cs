/*
 * The campaign tests walk the story screen (12), the resume question (14), the battle briefing
 * (13) and the battles. Game.Save sets curLevel and maxLevel first. ReadStory taps until the story
 * screen closes, and the assertions tie each story's first line to a fixed lngStr entry.
 */
using System.Drawing;
using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class CampaignTests
	{
		static void ReadStory(Game g)
		{
			while (g.curScreen == 12)
				g.Tap(120, 150);
		}

		[Fact]
		public void AWonBattleLeadsThroughResultsToTheNextStory()
		{
			Game.Play(g =>
			{
				g.ToMenu();
				// On a fresh file, Campaign starts at the first story, and each tap at 120,150
				// shows the next line.
				g.Tap(117, 80);
				Assert.Equal(12, g.curScreen);
				Assert.Equal(g.lngStr[76], g.storyStr[0]);
				g.Tap(120, 150);
				Assert.Equal(1, g.storyCur);
				ReadStory(g);
				Assert.Equal(13, g.curScreen);
				Rectangle title = new Rectangle(44, 52, 152, 15);
				Assert.True(g.Shows(g.pergamen, title, () => g.CenterText("Battle no. 1", g.dlgTitleFont, g.dlgTitleBrush, title)));
				g.Tap(170, 277);
				g.WaitForPlay();
				Assert.False(g.isFree);
				for (int k = 0; k < 50; k++)
					g.Kill();
				// After a win the results screen already has curLevel 1. The next tap leads to
				// story lngStr[90] and raises maxLevel.
				Assert.Equal(2, g.curScreen);
				Assert.Equal(1, g.curLevel);
				g.Tap(170, 277);
				Assert.Equal(12, g.curScreen);
				Assert.Equal(g.lngStr[90], g.storyStr[0]);
				Assert.Equal(1, g.maxLevel);
			});
		}

		[Fact]
		public void ALongStoryLineIsShownWholeAboveThePortrait()
		{
			Game.Save(1, 1);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 80);
				// 170,277 resumes level 1, and one tap moves to its long line.
				g.Tap(170, 277);
				g.Tap(120, 150);
				string line = g.lngStr[91];
				Assert.Equal(line, g.storyStr[g.storyCur]);
				// More than the four lines that fit above y 104, drawn down to the portrait at y 180.
				Assert.True(g.gxOff.MeasureString(line, g.storyFont, 192).Height > 52);
				Rectangle column = new Rectangle(24, 52, 192, 128);
				Assert.True(g.Shows(g.dialog[0], column, () => g.gxOff.DrawString(line, g.storyFont, g.storyBrush, column)));
			}, true);
		}

		[Fact]
		public void ResumeStartsTheSavedLevelALossRetriesItAndNewStartsAgain()
		{
			Game.Save(3, 3);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 80);
				Assert.Equal(14, g.curScreen);
				g.Tap(170, 277);
				Assert.Equal(g.lngStr[99], g.storyStr[0]);
				ReadStory(g);
				g.Tap(170, 277);
				g.WaitForPlay();
				// Right colour but wrong way is a loss. It keeps level 3, and retrying goes
				// straight to the countdown with 150 enemies.
				g.Shoot(g.posloupnost[g.shotId] + 1, 1 - g.shotWay, g.distValue, g.curMode == 3);
				Assert.Equal(2, g.curScreen);
				Assert.Equal(3, g.curLevel);
				g.Tap(170, 277);
				Assert.Equal(1, g.curScreen);
				Assert.Equal(150, g.gAlive);
				// After quitting to the menu, Campaign and then 69,277 start anew from story
				// screen 12 at level 0.
				g.Tap(120, 290);
				g.Tap(69, 277);
				g.Tap(117, 80);
				g.Tap(69, 277);
				Assert.Equal(12, g.curScreen);
				Assert.Equal(0, g.curLevel);
			}, true);
		}

		[Fact]
		public void TheStoryAfterTheLastBattleReturnsToLevelZeroAndTheMenu()
		{
			Game.Save(21, 21);
			Game.Play(g =>
			{
				g.ToMenu();
				g.Tap(117, 80);
				g.Tap(170, 277);
				Assert.Equal(g.lngStr[205], g.storyStr[0]);
				ReadStory(g);
				Assert.Equal(4, g.curScreen);
				Assert.Equal(0, g.curLevel);
			}, true);
		}
	}
}
