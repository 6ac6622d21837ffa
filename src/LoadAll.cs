using System;
using System.Drawing;
using System.IO;

namespace SmartDeviceApplication1
{
	public partial class mainForm
	{
		/// <summary>
		/// false at start: the layout factors, the saved settings and the language screen. true
		/// after a flag: the strings, every other bitmap, fonts and layout, shown as "Loading..."
		/// and then "Done!".
		/// </summary>
		private void LoadAll(bool full)
		{
			if (full == false)
			{
				rnd = new Random();
				
				// calcMouse multiplies window coordinates by these to reach the 240 x 320 space.
				d_sirka = base.ClientSize.Width;
				d_vyska = base.ClientSize.Height;
				id_x = (float) native.Width / d_sirka;
				id_y = (float) native.Height / d_vyska;
				
				if (File.Exists(GetFilePath("userdata.dat")))
					LoadFile(new StreamReader(GetFilePath("userdata.dat")));
				
				// Only the handheld gets a Speaker.
				if (isPDA == false)
					doSound = false;
				
				flags = LoadBmp("flags");
				repro[0] = LoadBmp("repro0");
				repro[1] = LoadBmp("repro1");
				
				curScreen = 8;
				SelectLang();
				return;
			}
			
			setLang(curLang);
			flashscreen = LoadBmp("flashscreen");
			flashFont = new Font("Tahoma", 10, FontStyle.Bold);
			flashBrush = new SolidBrush(Color.White);
			curScreen = 6;
			DrawFlash();
			
			menu = LoadBmp("menu");
			infobar = LoadBmp("infobar");
			pergamen = LoadBmp("pergamen");
			for (int i = 0; i <= 6; i++)
				lokace[i] = LoadBmp("lokace" + i);
			// Even indices are red soldiers and odd ones blue, two per enemy tier.
			for (int i = 0; i <= 5; i++)
				kamen[i] = LoadBmp("kamen" + i);
			for (int i = 0; i <= 3; i++)
				smer[i] = LoadBmp("smer" + i);
			for (int i = 0; i <= 2; i++)
				countBmp[i] = LoadBmp("count" + i);
			for (int i = 0; i <= 2; i++)
				dialog[i] = LoadBmp("dialog" + i);
			
			// Magenta is the colour key of the arrows drawn over soldiers.
			noTransparent = new System.Drawing.Imaging.ImageAttributes();
			noTransparent.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
			
			infoFont = new Font("Tahoma", 8, FontStyle.Bold);
			infoBrush = new SolidBrush(Color.White);
			dlgTitleFont = new Font("Tahoma", 10, FontStyle.Bold);
			dlgTitleBrush = new SolidBrush(Color.FromArgb(83, 20, 5));
			dlgTextFont = new Font("Tahoma", 8, FontStyle.Regular);
			dlgTextBrush = new SolidBrush(Color.Black);
			dlgButFont = new Font("Tahoma", 9, FontStyle.Bold);
			dlgButBrush = new SolidBrush(Color.FromArgb(83, 20, 5));
			menuFont = new Font("Tahoma", 12, FontStyle.Bold);
			menuBrush = new SolidBrush(Color.FromArgb(255, 220, 120));
			storyFont = new Font("Tahoma", 8, FontStyle.Regular);
			storyBrush = new SolidBrush(Color.White);
			tellerFont = new Font("Tahoma", 8, FontStyle.Italic);
			tellerBrush = new SolidBrush(Color.White);
			
			for (int i = 0; i <= 4; i++)
				menuBut[i] = new Rectangle(menu_x, menu_y + i * menu_space, menu_width, menu_height);
			
			for (int i = 0; i <= 3; i++)
			{
				for (int j = 0; j <= 3; j++)
				{
					grid[i, j] = new Rectangle(odsazeni_x + j * (kamen_w + mezera), odsazeni_y + i * (kamen_h + mezera), kamen_w, kamen_h);
				}
			}
			
			// A decrease button at the left end and an increase button at the right end of each
			// option row.
			Rectangle[] fgRows = {fgText1Rect, fgText2Rect, fgText3Rect, fgText4Rect};
			for (int i = 0; i <= 3; i++)
			{
				fgBut[i * 2] = new Rectangle(fgRows[i].Left, fgRows[i].Top, 20, fgRows[i].Height);
				fgBut[i * 2 + 1] = new Rectangle(fgRows[i].Right - 20, fgRows[i].Top, 20, fgRows[i].Height);
			}
			
			// The target box stands below infoRect, which partial frames repaint.
			nextOne = new Rectangle(native.Width - kamen_w - 4, infoRect.Bottom + 4, kamen_w, kamen_h);
			
			if (isPDA && doSound)
			{
				LoadSounds();
				snd.playMusic(music, 0);
			}
			
			curScreen = 7;
			DrawFlash();
		}
		
		private Bitmap LoadBmp(string name)
		{
			return new Bitmap(GetFilePath("graphics/" + name + ".png"));
		}
	}
}
