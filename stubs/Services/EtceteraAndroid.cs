// Stand-in for Prime31's Etcetera Android plugin: prints each call.
namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void setAlertDialogTheme(int theme)
		{
			ServiceLog.Print("EtceteraAndroid.setAlertDialogTheme", theme);
		}
	}
}
