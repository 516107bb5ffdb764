/*
 * Plays menu and game sound effects as one-shots through a single AudioSource that Start finds on
 * the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSounds : MonoBehaviour
{
    public AudioClip enter;
    public AudioClip switchCharacter;
    public AudioClip submit;
    public AudioClip hit;
    public AudioClip sheep;
    public AudioClip headchop;
    AudioSource _source;


    // Use this for initialization
    void Start ()
    {
        _source = GetComponent<AudioSource>();
	}

	public void PlaySubmit()
	{
        _source.PlayOneShot(submit);
	}

	public void PlayCharacterSelect()
	{
		// Plays at a 0.05 volume scale.
		_source.PlayOneShot(switchCharacter,0.05f);
	}

	public void PlayEnter()
	{
        _source.PlayOneShot(enter);
	}
	public void PlayHit()
	{
        _source.PlayOneShot(headchop);
		// Plays the hit clip 0.1 seconds after headchop; Invoke finds Explosion by its name, so
		// renaming that method silences this.
		Invoke("Explosion",0.1f);
	}
	public void PlaySheep()
	{
		_source.PlayOneShot(sheep);
	}
	public void Explosion()
	{
		_source.PlayOneShot(hit);
	}
}
