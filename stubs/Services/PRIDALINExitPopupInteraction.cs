// Stand-in for the maker's outside exit pop-up service, not the real SDK: it only keeps whether
// the home view is showing.
public static class PRIDALINExitPopupInteraction
{
	public static bool IsHomeViewShowing { get; private set; }

	public static void HomeViewEnded()
	{
		IsHomeViewShowing = false;
	}

	public static void HomeViewStarted()
	{
		IsHomeViewShowing = true;
	}
}
