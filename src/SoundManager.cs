using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and effects by name (SoundConstants), one AudioSource a sound, on an
/// object kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance;

	public static SoundManager Instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<SoundManager>();
			}
			return _instance;
		}
	}

	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	/// <summary>
	/// Plays Resources/Sounds/type/name; "bgm" is music, "sfx" an effect. An empty name plays
	/// nothing.
	/// </summary>
	public void PlaySound(string name, string type = "sfx", float delay = 0, bool loop = false)
	{
		if (string.IsNullOrEmpty(name)) {
			return;
		}
		AudioSource source;
		if (!sources.TryGetValue(name, out source)) {
			source = gameObject.AddComponent<AudioSource>();
			sources[name] = source;
		}
		source.clip = Resources.Load<AudioClip>("Sounds/" + type + "/" + name);
		source.loop = loop;
		source.PlayDelayed(delay);
	}

	public void StopSound(string name)
	{
		AudioSource source;
		if (sources.TryGetValue(name, out source)) {
			source.Stop();
		}
	}

	public void StopAllSound()
	{
		foreach (AudioSource source in sources.Values) {
			source.Stop();
		}
	}
}
