// Stand-in for OpenNETCF.Samples, the handheld's display orientation call (Windows CE only,
// can't be had here). Only what mainForm.cs calls; it changes nothing. mainForm reaches it only
// on the handheld (isPDA).
namespace OpenNETCF.Samples
{
	public enum DMD
	{
		DMDO_0
	}
	
	public static class Global
	{
		public static void QueryDisplayOrientation(DMD orientation)
		{
		}
	}
}
