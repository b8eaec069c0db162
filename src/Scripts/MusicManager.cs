/*
 * A lazily created audio player that outlives scene loads: GetInstance makes one persistent
 * object, whose Awake adds a looping music source and a separate one-shot sound source. The play
 * calls load their clips from Resources by path, and Params' MUSIC_ENABLED and SOUND_ENABLED flags
 * gate them.
 */
using UnityEngine;

// Plays the themes and sounds; one instance lives across levels.
public class MusicManager : MonoBehaviour {
	
	public enum MusicType { MENU_THEME, IDLE_ENGINE_THEME, ACC_ENGINE_THEME, MAX_ENGINE_THEME }
	
	private static MusicManager instance;
	
	private AudioSource music;
	private AudioSource sound;
	private MusicType musicType;
	
	public static MusicManager GetInstance() {
		if (instance == null) {
			GameObject go = new GameObject("music_manager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<MusicManager>();
		}
		return instance;
	}
	
	void Awake() {
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		sound = gameObject.AddComponent<AudioSource>();
	}
	
	public void PlayMusic(MusicType type) {
		PlayMusic(type, 1f);
	}
	
	public void PlayMusic(MusicType type, float volume) {
		// Asking for the theme that is already playing leaves it running instead of restarting it.
		if (!Params.MUSIC_ENABLED || (music.isPlaying && musicType == type)) {
			return;
		}
		musicType = type;
		// The path is the enum name in lower case, so MusicType.MENU_THEME loads
		// "music/menu_theme".
		music.clip = Resources.Load("music/" + type.ToString().ToLower()) as AudioClip;
		music.volume = volume;
		music.Play();
	}
	
	public void PlaySound(string name) {
		PlaySound(name, 1f);
	}
	
	public void PlaySound(string name, float volume) {
		if (Params.SOUND_ENABLED) {
			sound.PlayOneShot(Resources.Load("sounds/" + name) as AudioClip, volume);
		}
	}
	
	public void StopMusic() {
		music.Stop();
	}
	
	public void PauseMusic() {
		music.Pause();
	}
	
	public void ResumeMusic() {
		// A null clip means no theme has been started yet, so there is nothing to resume.
		if (Params.MUSIC_ENABLED && music.clip != null) {
			music.Play();
		}
	}
}
