/*
 * Hands out prefabs, sprites and audio clips from Resources through one lazily created shared
 * instance, caching each result by path so each path is loaded once. A path that loaded nothing
 * caches null and is never retried. A path first loaded as one type gives null when asked for as
 * another.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resources.Load with a cache, so each path is loaded once.
/// </summary>
public class FENRARIXResourcesManager {

	static FENRARIXResourcesManager m_singleton;

	private Dictionary<string, Object> m_resources = new Dictionary<string, Object> ();

	public static FENRARIXResourcesManager GetInstance () {
		if (m_singleton == null) {
			m_singleton = new FENRARIXResourcesManager ();
		}
		return m_singleton;
	}

	public GameObject GetPrefab (string resourcesPath) {
		return Load<GameObject> (resourcesPath);
	}

	public Sprite GetSprite (string resourcesPath) {
		return Load<Sprite> (resourcesPath);
	}

	public AudioClip GetAudioClip (string resourcesPath) {
		return Load<AudioClip> (resourcesPath);
	}

	private T Load<T> (string resourcesPath) where T : Object {
		Object resource;
		if (!m_resources.TryGetValue (resourcesPath, out resource)) {
			resource = Resources.Load<T> (resourcesPath);
			m_resources[resourcesPath] = resource;
		}
		return resource as T;
	}
}
