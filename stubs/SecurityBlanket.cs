// Stand-in for the licence library NetSecurityBlanket, which is not to be had here. Like a licence
// server that cannot be reached, it always refuses: GetMode is never Licensed, so the controls stay
// in demo mode. It holds no key and reads no setting.
namespace NetSecurityBlanket
{
	public class SecurityBlanket
	{
		public enum CurrentMode
		{
			DesignTime,
			RunTime
		}

		public enum SecurityMode
		{
			Unlicensed,
			Licensed
		}

		public SecurityBlanket(string appName, CurrentMode mode)
		{
		}

		public SecurityMode GetMode
		{
			get { return SecurityMode.Unlicensed; }
		}
	}
}
