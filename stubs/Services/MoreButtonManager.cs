// Stand-in for the maker's outside "more apps" promotion service, not the real SDK: it keeps the
// renderer it is handed and changes nothing else.
using UnityEngine;

public class MoreButtonManager
{
	private static MoreButtonManager _instance;
	public static MoreButtonManager instance
	{
		get
		{
			if (_instance == null)
				_instance = new MoreButtonManager();
			return _instance;
		}
	}

	public Renderer MoreButton { get; private set; }

	public void SetMoreButton(Renderer r)
	{
		MoreButton = r;
	}
}
