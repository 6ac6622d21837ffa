// Stand-in for hssNET, the handheld's sound library (a Windows CE device library that can't be
// had here). Only the members mainForm.cs calls; it plays nothing. mainForm reaches it only on
// the handheld (isPDA).
namespace hssNET
{
	public class Speaker
	{
		public void open(int frequency, int bits, bool stereo, int a, int b)
		{
		}
		
		public void stopSounds()
		{
		}
		
		public void stopMusics()
		{
		}
		
		public void playSound(Sound sound)
		{
		}
		
		public void playMusic(Music music, int position)
		{
		}
		
		public Channel channel(int number)
		{
			return new Channel();
		}
		
		public void volumeSounds(uint volume)
		{
		}
		
		public void volumeMusics(uint volume)
		{
		}
	}
	
	public class Channel
	{
		public void position(int position)
		{
		}
	}
	
	public class Sound
	{
		public void load(string path, int flags)
		{
		}
	}
	
	public class Music
	{
		public void loop(bool loop)
		{
		}
		
		public void load(string path, int flags)
		{
		}
	}
}
