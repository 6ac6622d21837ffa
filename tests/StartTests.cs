using System.Linq;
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
				Assert.Equal(new[] {"Campaign", "Skirmish", "Settings", "Tutorial", "Authors"}, g.lngStr.Skip(16).Take(5));
				g.Tap(120, 200);
				Assert.Equal(4, g.curScreen);
			});
		}
	}
}
