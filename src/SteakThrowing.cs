/*
 * Lets the player charge and throw steaks while the game is playing and unpaused. Holding Fire1
 * raises throwSpeed, fills the progress bar and moves an aim decal to a predicted landing point.
 * Releasing it spawns the steak prefab with the release velocity, plays the throw animation and
 * sound, resets the charge and hides the decal 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class SteakThrowing : MonoBehaviour
{
	public void Start () 
	{
		
	}
	
	public void Update () 
	{
		if(GameObject.Find("Player").GetComponent<Game>().gamestate==Game.GAMESTATE.PLAYING&&!GameObject.Find("Player").GetComponent<Game>().isPaused)
		{
			if(Input.GetButton("Fire1")) 
			{
				if(!drawProgress)drawProgress=true;
				
				// The charge grows by 0.4 per frame held, so going from 3 to the cap of 20 takes
				// 43 frames.
				throwSpeed+=0.4f;
				if(throwSpeed>maxThrowSpeed)throwSpeed=maxThrowSpeed;
				
				progress=throwSpeed/maxThrowSpeed;
				if(progress>1)progress=1;
				
				var pos=GetReleasePosition();
				var velo=GetReleaseVelocity();

				var flatVelo=velo;
				flatVelo.y=0;
				
				var gravity=16;
				
				// The landing estimate uses its own gravity of 16: the rise time plus the fall
				// time from the apex, with the fall time truncated to whole seconds by the int
				// variable.
				var riseTime=velo.y/gravity;
				
				var apexHeight=pos.y+(gravity*0.5f)*(riseTime*riseTime);
				var fallTime=0;
				if(apexHeight/(gravity*0.5f)>0)fallTime=(int)Mathf.Sqrt(apexHeight/(gravity*0.5f));
				
				var endPos=pos+(riseTime+fallTime)*flatVelo;
				endPos.y=0.5f;
				
			    GameObject.Find("Aimdecal").GetComponent<MeshRenderer>().enabled=true;
			    GameObject.Find("Aimdecal").transform.position=endPos;
			}
		    if(Input.GetButtonUp("Fire1")) 
		    {
				var newObject=(Transform)Instantiate(steakpref,GetReleasePosition(),Quaternion.identity);
				newObject.rigidbody.velocity=GetReleaseVelocity();
				newObject.rigidbody.AddTorque(Random.value*1000,Random.value*1000,Random.value*1000,ForceMode.Acceleration);
				throwSpeed=initialThrowSpeed;
				drawProgress=false;
				progress=0;
				
				var smallguy=GameObject.Find("small_guy2");
				smallguy.animation["throw"].enabled=true;
				smallguy.animation["throw"].weight=1;
				GameObject.Find("Player").GetComponent<SoundPlayer>().PlayThrow();
				
				StartCoroutine(HideDecal());
		    }
		    
	    }
	}
	
	public IEnumerator HideDecal()
	{
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("Aimdecal").GetComponent<MeshRenderer>().enabled=false;
	}
	
	public Transform steakpref;
	public float initialThrowSpeed=3.0f;
	public float throwSpeed=3.0f;
	public float maxThrowSpeed=20;
	private bool drawProgress;
	public float progress;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public void OnGUI()
	{
		if(drawProgress)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-69,Screen.height-61, 139*Mathf.Clamp01(progress), 23), progressBarFull);
			GUI.DrawTexture(new Rect(Screen.width/2-100,Screen.height-65,170, 30), progressBarEmpty);
		}
	}

	public Vector3 GetReleaseVelocity()
	{
		// Aims 0.8 up per unit forward, about 38.7 degrees above a level facing, and adds the
		// body's own velocity.
		var forward=transform.rotation*Vector3.forward;
		var dir=forward+(new Vector3(0,0.8f,0));
		dir.Normalize();
		return dir*throwSpeed+(rigidbody.velocity);
	}
	
	public Vector3 GetReleasePosition()
	{
		var forward=transform.rotation*Vector3.forward;
		// Steaks start two units in front of the thrower.
		return transform.position+forward*2;
	}
}
