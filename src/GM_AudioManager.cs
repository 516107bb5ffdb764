/*
 * Plays background audio on the attached AudioSource and switches it between music and a wind clip
 * with a fade. At start it picks the soundtrack, or rarely the easter egg clip. Each Fade call
 * fades out, swaps to the other clip and flips _playWind, which Update then uses to wobble pitch
 * and volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GM_AudioManager : MonoBehaviour {
	AudioSource _audio;
	public AudioClip wind;
	public AudioClip soundtrack;
	public AudioClip easterEgg;
	
	
	bool _playWind = false;
	bool _fade = false;
	float t;
	bool _easterEgg;
	
	void Start()
	{
		GM_GameManager.instance.gm_Audio = this;
		_audio = GetComponent<AudioSource>();
		StartCoroutine("Dirty");
	}
	
	private IEnumerator Dirty()//Had to wait for some wird reason...
	{
		yield return new WaitForSeconds(0.2f);
		// The integer Range excludes 13, so only a roll of 12 passes: about a 1 in 13 chance of
		// the easter egg clip.
		if(Random.Range(0, 13) > 11)
		{
			_audio.clip = easterEgg;
			_audio.Play();
			_easterEgg = true;
		}else{ 
			_audio.clip = soundtrack;
			_audio.Play();
		}
	}
	
	void Update()
	{
		if(_playWind)
		{
			_audio.pitch = 1.1f + Mathf.Sin(Time.time)*0.2f;
			_audio.volume = 0.4f + Mathf.Sin(Time.time)*0.1f;
		}
	}

	public void Fade(){
		StartCoroutine("FadeSound");
	}
		
	IEnumerator FadeSound() {
		float t = 0;
		while(t <= 1){
			_audio.volume = (1-t);
			t += Time.deltaTime * 2;
			
			yield return null;
		}
		_audio.volume = 0f;
		_audio.clip = _playWind ? soundtrack : wind;
		if(_playWind && _easterEgg)
		{
			_audio.clip = easterEgg;
		}
		_playWind = !_playWind;
		if(!_playWind)
		{
			_audio.volume = 1;
			_audio.pitch = 1;
			_audio.Play();
			yield break;
		}
		_audio.Play();
		t = 0;
		while(t <= 1){
			_audio.volume = Mathf.Clamp(t, 0, 0.4f);
			t += Time.deltaTime * 2;
			
			yield return null;
		}
		_audio.volume = 0.4f;
	}
}
