using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SmartDeviceApplication1.Tests
{
	/// <summary>
	/// The game's form, given the player's input through its own mouse, click and key handlers.
	/// </summary>
	public class Game : mainForm
	{
		/// <summary>
		/// Shows a new form on its own thread, runs body and closes the form, which writes
		/// userdata.dat. The saved file is removed first unless keepSave.
		/// </summary>
		public static void Play(Action<Game> body, bool keepSave = false)
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			if (!keepSave)
				File.Delete("userdata.dat");
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				try
				{
					using (Game game = new Game())
					{
						game.Show();
						body(game);
						game.Close();
					}
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				throw new Exception("In the game's thread", error);
		}

		MouseEventArgs At(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}

		public void Tap(int x, int y)
		{
			OnMouseDown(At(x, y));
			OnMouseUp(At(x, y));
			OnClick(EventArgs.Empty);
		}

		/// <summary>
		/// Press, moves, release; no click, so a release on closeRect opens nothing.
		/// </summary>
		public void Drag(int x, int y, int dx, int dy)
		{
			OnMouseDown(At(x, y));
			OnMouseMove(At(x + dx / 2, y + dy / 2));
			OnMouseMove(At(x + dx, y + dy));
			OnMouseUp(At(x + dx, y + dy));
		}

		public void Key()
		{
			OnKeyPress(new KeyPressEventArgs('f'));
		}

		/// <summary>
		/// Runs the form's timer until the condition holds or the time is up.
		/// </summary>
		public void Wait(Func<bool> until, int ms)
		{
			int end = Environment.TickCount + ms;
			while (!until() && Environment.TickCount < end)
			{
				Application.DoEvents();
				Thread.Sleep(1);
			}
		}

		public void Pass(int ms)
		{
			Wait(() => false, ms);
		}

		/// <summary>
		/// English flag, then the click that leaves "Done!".
		/// </summary>
		public void ToMenu()
		{
			Tap(160, 111);
			Tap(120, 200);
		}

		public void WaitForPlay()
		{
			Wait(() => curScreen == 0, 6000);
		}

		public int Soldiers(int colour)
		{
			int count = 0;
			foreach (int cell in hodnota)
				if (cell == colour)
					count++;
			return count;
		}

		/// <summary>
		/// Drags a soldier of the colour (1 red, 2 blue) the given way (0 down or right, 1 up or
		/// left) by distance px; returns its cell.
		/// </summary>
		public int[] Shoot(int colour, int way, int distance)
		{
			for (int i = 0; i <= 3; i++)
				for (int j = 0; j <= 3; j++)
					if (hodnota[i, j] == colour)
					{
						int d = way == 0 ? distance : -distance;
						int x = grid[i, j].Left + 20;
						int y = grid[i, j].Top + 20;
						if (curMode == 3)
							Drag(x, y, d, 0);
						else
							Drag(x, y, 0, d);
						return new int[] {i, j};
					}
			throw new InvalidOperationException("no soldier of colour " + colour);
		}

		public int[] Kill()
		{
			return Shoot(posloupnost[shotId] + 1, shotWay, distValue);
		}
	}
}
