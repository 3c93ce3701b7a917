using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Downloads the asset bundles of the master server's list and serves their assets. The list is
/// a JSON array of {"name":"theme","url":"...","version":1,"assets":["lobby_bg",...]}.
/// </summary>
public class FENRARIXDownloadAssetBundleController : MonoBehaviour {

	static FENRARIXDownloadAssetBundleController m_singleton;

	public static FENRARIXDownloadAssetBundleController GetInstance () {
		if (m_singleton == null) {
			GameObject go = new GameObject ("FENRARIXDownloadAssetBundleController");
			m_singleton = go.AddComponent<FENRARIXDownloadAssetBundleController> ();
			DontDestroyOnLoad (go);
		}
		return m_singleton;
	}

	private Dictionary<string, AssetBundle> m_assetBundles = new Dictionary<string, AssetBundle> ();
	private Dictionary<string, List<string>> m_assetNames = new Dictionary<string, List<string>> ();

	/// <summary>
	/// Set once loading has started; a later login then goes on without loading again.
	/// </summary>
	public bool isStartLoad { get; private set; }

	/// <summary>
	/// Loads the bundles of the list one after another; UILogin waits for it before login.
	/// </summary>
	public IEnumerator LoadAssetBundles (string assetBundleJson) {
		isStartLoad = true;
		JsonData bundles = JsonMapper.ToObject (assetBundleJson);
		for (int i = 0; i < bundles.Count; i++) {
			JsonData bundle = bundles[i];
			WWW www = WWW.LoadFromCacheOrDownload ((string) bundle["url"], (int) bundle["version"]);
			while (!www.isDone) {
				yield return null;
			}
			List<string> assetNames = new List<string> ();
			for (int j = 0; j < bundle["assets"].Count; j++) {
				assetNames.Add ((string) bundle["assets"][j]);
			}
			m_assetBundles[(string) bundle["name"]] = www.assetBundle;
			// Listed only once loaded, so a listed asset can always be loaded.
			m_assetNames[(string) bundle["name"]] = assetNames;
		}
	}

	public bool AssetBundleContain (string bundleName, string assetName) {
		List<string> assetNames;
		return m_assetNames.TryGetValue (bundleName, out assetNames) && assetNames.Contains (assetName);
	}

	/// <summary>
	/// null when the bundle does not list the asset.
	/// </summary>
	public Object Load (string bundleName, string assetName) {
		if (!AssetBundleContain (bundleName, assetName)) {
			return null;
		}
		return m_assetBundles[bundleName].LoadAsset (assetName);
	}
}
