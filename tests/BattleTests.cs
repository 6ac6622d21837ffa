using System.Drawing;
using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class BattleTests
	{
		[Fact]
		public void QuickBackAndForthDragQueuesTheCellOnceAndTheNextFrameShowsItsArrow()
		{
			Game.Play(g =>
			{
				g.StartSkirmish();
				// Classic starts with red down.
				Rectangle cell = g.Cell(1);
				int x = cell.Left + 20;
				int y = cell.Top + 20;
				g.Down(x, y);
				for (int k = 0; k < 40; k++)
				{
					g.Move(x, y + g.distValue);
					g.Move(x, y);
				}
				g.Move(x, y + g.distValue);
				Assert.Equal(1, g.redrawCount);
				g.Wait(() => g.redrawCount == 0, 1000);
				Assert.Equal(g.smer[0].GetPixel(0, 0), g.bmpOff.GetPixel(cell.Left + 25, cell.Top + 33));
				g.Up(x, y + g.distValue);
				Assert.Equal(49, g.gAlive);
			});
		}
	}
}
