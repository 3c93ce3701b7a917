/// <summary>
/// The asset bundles the game loads. The names are those of the master server's bundle list.
/// </summary>
public static class DummyResources {

	public class AssetBundleInfo {
		public AssetBundleInfo (string assetBundleName) {
			AssetBundleName = assetBundleName;
		}

		public string AssetBundleName { get; private set; }
	}

	public static readonly AssetBundleInfo THEME_BUNDLE = new AssetBundleInfo ("theme");
	public static readonly AssetBundleInfo SHOP_BUNDLE = new AssetBundleInfo ("shop");
	public static readonly AssetBundleInfo SHOP_BADGE_BUNDLE = new AssetBundleInfo ("shop_badge");
	public static readonly AssetBundleInfo STICKER_BUNDLE = new AssetBundleInfo ("sticker");
	public static readonly AssetBundleInfo NEWS_BUNDLE = new AssetBundleInfo ("news");
}
