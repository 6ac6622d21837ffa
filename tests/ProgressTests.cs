/*
 * Each test plays twice over one userdata.dat. Whatever the first run writes, or the test alters,
 * is read by the second run.
 */
using System;
using System.IO;
using Xunit;

namespace SmartDeviceApplication1.Tests
{
	public class ProgressTests
	{
		[Fact]
		public void WhatIsWrittenOnClosingIsReadAtTheNextStart()
		{
			Game.Save(2, 5);
			Game.Play(g =>
			{
				g.ToMenu();
				// In Settings, min drag goes from 20 to 15, then OK. In Skirmish, the count goes
				// from 50 to 100, then 69,277 and 30,277, which closes the form.
				g.Tap(117, 184);
				g.Tap(34, 142);
				g.Tap(170, 277);
				g.Tap(117, 132);
				g.Tap(206, 142);
				g.Tap(69, 277);
				g.Tap(30, 277);
				Assert.True(g.IsDisposed);
			}, true);
			Game.Play(g =>
			{
				Assert.Equal(2, g.curLevel);
				Assert.Equal(5, g.maxLevel);
				Assert.Equal(15, g.distValue);
				Assert.Equal(100, g.fAlive);
			}, true);
			Assert.Equal(0, Game.Boxes);
		}

		[Fact]
		public void AChangedFileResetsProgressAndAShortOneIsReported()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "userdata.dat");
			Game.Save(3, 5);
			// One added character breaks the check line. The result is one box, progress 0 and the
			// language screen.
			File.AppendAllText(file, "1");
			Game.Play(g =>
			{
				Assert.Equal(1, Game.Boxes);
				Assert.Equal(0, g.curLevel);
				Assert.Equal(0, g.maxLevel);
				Assert.Equal(8, g.curScreen);
			}, true);
			File.WriteAllText(file, "3\n5\n");
			Game.Play(g =>
			{
				Assert.Equal(1, Game.Boxes);
				Assert.Equal(8, g.curScreen);
			}, true);
		}
	}
}
