/*
 * Plays menu sounds: sounds[1] on hover and sounds[0] on click, so at least two entries with audio
 * are needed.
 */
using UnityEngine;

[System.Serializable]
public class MenuSoundPlayer : MonoBehaviour {
	public GameObject[] sounds;
	
	public
	virtual void Start () {
	
	}
	
	public
	virtual void Update () {
	
	}
	
	public
	virtual void PlayMouseOver () {
		sounds[1].audio.Play();
	}
	
	public
	virtual void PlayMouseUp () {
		sounds[0].audio.Play();
	}
}
