/*
 * Plays sounds by fixed slot in sounds: 0–2 are random punches, 3 baseball, 4 fanfare, 5 sword
 * hit, 6 throw, 7–10 random screams, 11 female scream, 12 new rank and 13 splat, while mouse-over
 * and click reuse 0 and 1. Some calls play the slot's own audio and others spawn a copy here.
 * Start plays the fanfare, then the soundtrack eight seconds later.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayer : MonoBehaviour
{
	public IEnumerator Start () 
	{
		PlayFanfare();
		
		yield return new WaitForSeconds(8);
		
		GameObject.Find("soundtrack").audio.Play();
	}
	
	public void Update () 
	{
	
	}
	
	public void PlayPunch()
	{
		var randDudes=Random.Range(0,3);
		Instantiate(sounds[randDudes],transform.position,transform.rotation);
	}
	public void PlayBaseball()
	{
		sounds[3].audio.Play();
	}
	public void PlayFanfare()
	{
		sounds[4].audio.Play();
	}
	public void PlaySwordHit()
	{
		Instantiate(sounds[5],transform.position,transform.rotation);
	}
	public void PlayThrow()
	{
		Instantiate(sounds[6],transform.position,transform.rotation);
	}
	public void PlayScream(object type)
	{
		var random=Random.Range(7,11);
		var scream=Instantiate(sounds[random],transform.position,transform.rotation) as GameObject;
		// Type 1 lowers the pitch and type 2 raises it; any other type keeps the clip's pitch.
		if(System.Convert.ToInt32(type)==1){scream.audio.pitch=0.7f;}
		else if(System.Convert.ToInt32(type)==2){scream.audio.pitch=1.5f;}
	}
	public void PlayFemaleScream()
	{
		sounds[11].audio.Play();
	}
	public void PlayNewRank()
	{
		sounds[12].audio.Play();
	}
	public void PlaySplat()
	{
		sounds[13].audio.Play();
	}
	public void PlayMouseOver()
	{
		sounds[0].audio.Play();
	}
	public void PlayMouseClick()
	{
		sounds[1].audio.Play();
	}
	
	public GameObject[] sounds;
}
