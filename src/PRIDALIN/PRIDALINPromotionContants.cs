/*
 * Reads the bundle identifier from a text asset named "Bundle" in Resources and caches it in a
 * static field, so the asset is loaded and unloaded only on the first successful read.
 */
using UnityEngine;

namespace PRIDALIN
{
	public class PRIDALINPromotionContants
	{
		public PRIDALINPromotionContants()
		{
		}
		
		private static string _bundleID = null;
		public static string bundleID
		{
			get{
				if(_bundleID == null){
					string BUNDLE_NAME = "Bundle";
					TextAsset res = Resources.Load<TextAsset>(BUNDLE_NAME);
					// A missing asset returns a fallback string without caching it, so the next
					// read tries the load again.
					if(res == null)
					{
						return "lol";
					}
					_bundleID = res.text;
					Debug.Log(_bundleID);
					Resources.UnloadAsset(res);
				}
				
				return _bundleID;
			}
		}
		
		public static string SharingLink
		{
			get
			{
				string bundleID = PRIDALINPromotionContants.bundleID;
				string link = string.Empty;
				return link;
			}
		}
	}
}
