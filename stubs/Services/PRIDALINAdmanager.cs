// Stand-in for the maker's outside ad service (PRIDALIN.Ads), not the real SDK: it shows no ad,
// it only counts the hooks it is told about.
namespace PRIDALIN.Ads
{
	public class PRIDALINAdmanager
	{
		private static PRIDALINAdmanager instance;
		public static PRIDALINAdmanager Instance
		{
			get
			{
				if (instance == null)
					instance = new PRIDALINAdmanager();
				return instance;
			}
		}

		/// <summary>
		/// How many times the level screen said it was closing.
		/// </summary>
		public int LevelScreenWillCloseCalls { get; private set; }

		public void LevelScreenWillClose()
		{
			LevelScreenWillCloseCalls++;
		}
	}
}
