/*
 * Destroys the steak once the whole-second count since Start exceeds 15.
 */
using UnityEngine;

public class Steak : MonoBehaviour
{
	private int time;
	private int startTime;
	public void Start()
	{
		startTime=(int)Time.time;
	}
	public void Update () 
	{
		time=(int)(Time.time-startTime);
		if(time>15)
		Destroy(gameObject);
	}
}
