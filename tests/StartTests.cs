/*
 * A fresh start shows the language screen (8). The English flag leads to "Done!" (7), and a click
 * opens the menu (4), with its five entries drawn centred in menuBut.
 */
using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class StartTests
	{
		[Fact]
		public void EnglishFlagLoadsAndAClickOpensTheMenu()
		{
			Game.Play(g =>
			{
				Assert.Equal(8, g.curScreen);
				g.Tap(160, 111);
				Assert.Equal(7, g.curScreen);
				g.Tap(120, 200);
				Assert.Equal(4, g.curScreen);
				string[] entries = {"Campaign", "Skirmish", "Settings", "Tutorial", "Authors"};
				for (int i = 0; i <= 4; i++)
					Assert.True(g.Shows(g.menu, g.menuBut[i], () => g.CenterText(entries[i], g.menuFont, g.menuBrush, g.menuBut[i])), entries[i]);
			});
		}
	}
}
