using UnityEngine;

/// <summary>
/// Sounds of the object tagged "dd": AudioSource [0] is the music, [1] plays the effects.
/// </summary>
public class soundFade : MonoBehaviour
{
	public AudioClip click;
	public AudioClip connect;
	public AudioClip fail;
	public AudioClip combo;
	public AudioClip over;
	
	/// <summary>
	/// Set after the music was dropped; the music rises back to full volume, then this clears.
	/// </summary>
	public bool fade1 = false;

	// The saved "mute" pref (1 is muted) is applied before the music starts.
	void Start ()
	{
		if(PlayerPrefs.GetInt("mute") == 1){
			muteAllSounds();
		}
		PlayMusic(GetComponents<AudioSource>()[0]);
	}
	
	void Update ()
	{
		if(fade1){
			GetComponents<AudioSource>()[0].volume = Mathf.Min(1f, GetComponents<AudioSource>()[0].volume + Time.deltaTime);
			if(GetComponents<AudioSource>()[0].volume >= 1f){
				fade1 = false;
			}
		}
	}
	
	public void PlayMusic(AudioSource music){
		music.Play();
	}
	
	public void ClickSound(){
		PlayEffect(click);
	}
	
	public void PlayConnect(){
		PlayEffect(connect);
	}
	
	public void PlayFail(){
		PlayEffect(fail);
	}
	
	public void PlayCombo(){
		PlayEffect(combo);
	}
	
	public void PlayOver(){
		PlayEffect(over);
	}
	
	void PlayEffect(AudioClip clip){
		GetComponents<AudioSource>()[1].clip = clip;
		GetComponents<AudioSource>()[1].Play();
	}
	
	public void muteAllSounds(){
		foreach(AudioSource source in GetComponents<AudioSource>()){
			source.mute = true;
		}
	}
	
	public void resumeAllSounds(){
		foreach(AudioSource source in GetComponents<AudioSource>()){
			source.mute = false;
		}
	}
}
