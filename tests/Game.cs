using System;
using System.Drawing;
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
			Boxes = 0;
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			if (!keepSave)
				File.Delete("userdata.dat");
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				try
				{
					using (Game game = new Game())
					using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer())
					{
						closer.Interval = 100;
						closer.Tick += (sender, e) => CloseBoxes();
						closer.Start();
						game.Show();
						body(game);
						if (!game.IsDisposed)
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

		/// <summary>
		/// Writes userdata.dat in the game's format: levels, skirmish choices, sound, volumes,
		/// drag distance, seven high scores and the check line.
		/// </summary>
		public static void Save(int level, int maxLevel)
		{
			File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "userdata.dat"), level + "\n" + maxLevel + "\n0\n0\n0\n50\n0\n30\n50\n20\n0\n0\n0\n0\n0\n0\n0\n" + level + maxLevel + "0000000");
		}

		/// <summary>
		/// Whether the area of the last frame holds just what draw paints over the background.
		/// </summary>
		public bool Shows(Bitmap background, Rectangle area, Action draw)
		{
			Bitmap shown = bmpOff.Clone(area, bmpOff.PixelFormat);
			gxOff.DrawImage(background, area, area, GraphicsUnit.Pixel);
			draw();
			for (int x = 0; x < area.Width; x++)
				for (int y = 0; y < area.Height; y++)
					if (shown.GetPixel(x, y) != bmpOff.GetPixel(area.X + x, area.Y + y))
						return false;
			return true;
		}

		/// <summary>
		/// A row of the option screens (fgText1Rect is row 1) holds this text, centred.
		/// </summary>
		public bool ShowsRow(int row, string text)
		{
			Rectangle area = new Rectangle(44, 75 + row * 15, 152, 15);
			return Shows(pergamen, area, () => CenterText(text, dlgTextFont, dlgTextBrush, area));
		}

		/// <summary>
		/// Message boxes the game opened and the tests closed.
		/// </summary>
		public static int Boxes;

		static void CloseBoxes()
		{
			foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				if (!(form is Game))
				{
					Boxes++;
					form.Close();
				}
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

		public void Down(int x, int y)
		{
			OnMouseDown(At(x, y));
		}

		public void MoveTo(int x, int y)
		{
			OnMouseMove(At(x, y));
		}

		public void Up(int x, int y)
		{
			OnMouseUp(At(x, y));
		}

		/// <summary>
		/// Press, moves, release; no click, so a release on closeRect opens nothing.
		/// </summary>
		public void Drag(int x, int y, int dx, int dy)
		{
			Down(x, y);
			MoveTo(x + dx / 2, y + dy / 2);
			MoveTo(x + dx, y + dy);
			Up(x + dx, y + dy);
		}

		public void Key()
		{
			OnKeyPress(new KeyPressEventArgs('f'));
		}

		public void Blur()
		{
			OnLostFocus(EventArgs.Empty);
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

		/// <summary>
		/// Menu, Skirmish, Play, then the countdown.
		/// </summary>
		public void StartSkirmish()
		{
			ToMenu();
			Tap(117, 132);
			Tap(170, 277);
			WaitForPlay();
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
		/// The cell of the first soldier of the colour (1 red, 2 blue).
		/// </summary>
		public Rectangle Cell(int colour)
		{
			for (int i = 0; i <= 3; i++)
				for (int j = 0; j <= 3; j++)
					if (hodnota[i, j] == colour)
						return grid[i, j];
			throw new InvalidOperationException("no soldier of colour " + colour);
		}

		/// <summary>
		/// Drags a soldier of the colour the given way (0 down or right, 1 up or left) by distance
		/// px, along x when sideways.
		/// </summary>
		public void Shoot(int colour, int way, int distance, bool sideways)
		{
			Rectangle cell = Cell(colour);
			int d = way == 0 ? distance : -distance;
			if (sideways)
				Drag(cell.Left + 20, cell.Top + 20, d, 0);
			else
				Drag(cell.Left + 20, cell.Top + 20, 0, d);
		}

		public void Kill()
		{
			Shoot(posloupnost[shotId] + 1, shotWay, distValue, curMode == 3);
		}
	}
}
