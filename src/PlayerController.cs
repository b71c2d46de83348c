/*
 * Controls the chained player: each physics step turns it with the mouse, pushes its rigidbody
 * with the movement axes, holds it within leash range of FatGuy, poses the chain and squashes
 * nearby Mouse-tagged objects. UpdateScore and UpdateHealth change the shared score, combo and
 * health, and exact score thresholds start FlashComboImage, which raises the rank and sets
 * showComboImage for five seconds. OnGUI draws the HUD from these fields, and game state comes
 * from the Game component on Player.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{
	public void Start()
	{
		ToggleConfetti(false);
	
		FatGuy=GameObject.Find("FatGuy");
		initialPos=transform.position;
		
		// The chain is scaled with the leash length, so 7 * 0.1 gives a uniform scale of 0.7.
		var chainScale=maxdisttofatguy*0.1f;
		
		GameObject.Find("chain").transform.localScale=new Vector3(chainScale,chainScale,chainScale);
	}
	public float speed=25f;
	public float gravity=10f;

	/// <summary>
	/// Leash length, used by the pull-back in FixedUpdate and by the pose mapping in UpdateChain.
	/// </summary>
	private float maxdisttofatguy=7f;
	
	public float starthealth=100f;
	
	public Texture2D healthBarBackground;
	public Texture2D healthBarFiller;
	
	public float mousesensitivity=2f;
	
	public Texture2D comboRank01;
	public Texture2D comboRank02;
	public Texture2D comboRank03;
	public Texture2D comboRank04;
	public Texture2D comboRank05;
	public Texture2D comboRank06;
	public Texture2D comboRank07;
	public Texture2D comboRank08;
	public Texture2D comboRank09;
	public Texture2D comboRank10;
	public Texture2D comboRank11;
	public Texture2D comboRank12;
	public Texture2D comboRank13;
	 
	public IEnumerator FlashComboImage()
	{
		currentRank++;
		UpdateRank();
		
		ToggleConfetti(true);
		
		GetComponent<SoundPlayer>().PlayNewRank();
		
		showComboImage=true;
		yield return new WaitForSeconds(5);
		ToggleConfetti(false);
		showComboImage=false;
	}

	private int currentRank;
	public string currentTitle="Slave ";
	private object maxRank;
	private bool showComboImage;
	public void UpdateRank()
	{
		if(currentRank==1)
		{		
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank01;
			currentTitle="Master Slave";
		}
		else if(currentRank==2)
		{		
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank02;
			currentTitle="Gladiator";
		}
		else if(currentRank==3)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank03;
			currentTitle="Legionary";
		}
		else if(currentRank==4)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank04;
			currentTitle="Decurion";
		}
		else if(currentRank==5)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank05;
			currentTitle="Centurion";
		}
		else if(currentRank==6)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank06;
			currentTitle="General";
		}
		else if(currentRank==7)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank07;
			currentTitle="Senator";
		}
		else if(currentRank==8)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank08;
			currentTitle="Caesar";
		}
		else if(currentRank==9)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank09;
			currentTitle="Hercules";
		}
		else if(currentRank==10)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank10;
			currentTitle="God of Death";
		}
		else if(currentRank==11)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank11;
			currentTitle="God of War";
		}
		else if(currentRank==12)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank12;
			currentTitle="King of Gods";
		}
		else if(currentRank==13)
		{			
			GameObject.Find("comboBox").GetComponent<GUITexture>().texture=comboRank13;
			currentTitle="Galaxy Slayer";
			// The top rank also widens the combo box to 768 by 256 pixels, offset by (-384, -300).
			GameObject.Find("comboBox").GetComponent<GUITexture>().pixelInset=new Rect(-768/2,-600/2,768,256);	
		}
	}

	private float health=100f;
	private float drawHealth;
	
	/// <summary>
	/// Adds a signed amount to health; any negative amount also clears the running combo, and
	/// health below 1 resets the game through the Game component on Player.
	/// </summary>
	public void UpdateHealth(object a_health)
	{
		health+=System.Convert.ToSingle(a_health);
		if(System.Convert.ToSingle(a_health)<0)scorecombo=0;
		if(health<1)GameObject.Find("Player").GetComponent<Game>().ResetGame();
	}
	
	public void FixedUpdate()
	{
		UpdateChain();
		
		if(GameObject.Find("Player").GetComponent<Game>().gamestate==Game.GAMESTATE.PLAYING)
		{
			yrot+=Input.GetAxisRaw("Mouse X")*mousesensitivity;
			var angles=transform.eulerAngles;
			angles.y=yrot;
			transform.eulerAngles=angles;
			// Reading the angle back from eulerAngles keeps yrot within 0 to 360 rather than
			// growing with every mouse movement.
			yrot=transform.eulerAngles.y;
	
			moveDirection=new Vector3(Input.GetAxisRaw("Horizontal"),0f,Input.GetAxisRaw("Vertical"));
	
			moveDirection=transform.TransformDirection(moveDirection);
	
			moveDirection*=speed;
	
			rigidbody.AddForce(moveDirection);
	
			var toFatGuy=FatGuy.transform.position-transform.position;
			// At distance 9, for example, the player is moved 2 units toward FatGuy, back to 7.
			if(toFatGuy.magnitude>maxdisttofatguy)
			{
				var projMag=toFatGuy.magnitude-maxdisttofatguy;
				var projDir=toFatGuy.normalized;
				transform.position=transform.position+projMag*projDir;
	
				var dir=toFatGuy.normalized;
				// This is the part of the velocity pointing away from FatGuy; only that part is
				// removed, so motion toward or around FatGuy is kept.
				float innerProd=Vector3.Dot(-dir,rigidbody.velocity);
				if(innerProd>0)
				{
					var subtraction=innerProd*-dir;
					rigidbody.velocity=rigidbody.velocity-subtraction;
				}
			}
			
			UpdateChain();
			
			drawHealth=health/starthealth;
			
			// Distance is measured on the horizontal plane; each Mouse within 1.2 units gets a
			// splat one unit above it and a sound, is destroyed, and FatGuy is told through
			// MouseNoMore.
			for(var m=0;m<GameObject.FindGameObjectsWithTag("Mouse").Length;m++)
			{
				var diff=GameObject.FindGameObjectsWithTag("Mouse")[m].transform.position-transform.position;
				diff.y=0;
				var dist=diff.magnitude;
				if(dist<1.2f)
				{
					GameObject.Find("splat").transform.position=GameObject.FindGameObjectsWithTag("Mouse")[m].transform.position+new Vector3(0,1,0);
					GameObject.Find("splat").GetComponent<ParticleEmitter>().Emit(1);
					
					GetComponent<SoundPlayer>().PlaySplat();
					
					Destroy(GameObject.FindGameObjectsWithTag("Mouse")[m]);
					GameObject.Find("FatGuy").GetComponent<FatGuyScript>().MouseNoMore();
				}
			}
		}

		UpdateAnims();
		
		if(rigidbody.velocity.magnitude>1)
		{
			GameObject.Find("dust_smallguy").GetComponent<ParticleEmitter>().emit=true;
		}
		else
		{
			GameObject.Find("dust_smallguy").GetComponent<ParticleEmitter>().emit=false;
		}
	}
	
	/// <summary>
	/// Poses the chain by freezing its idle clip at a time set by distance: maxLength falls from
	/// 100 at distance 0 to 0 at the leash length and is divided by 24, so at distance 3.5 it is 50
	/// and the clip holds at about 2.08 seconds, with speed 0 keeping it there.
	/// </summary>
	public void UpdateChain()
	{
		var toFatGuy=FatGuy.transform.position-transform.position;

		var maxLength=100-toFatGuy.magnitude*(100/maxdisttofatguy);

		var dirQuat=Quaternion.LookRotation(-toFatGuy);
		
		var chain=GameObject.Find("chain");
		
		// The chain sits one unit above the player, facing away from FatGuy.
		chain.transform.position=transform.position+new Vector3(0,1,0);
		chain.transform.rotation=dirQuat;
				
		chain.animation["idle"].enabled=true;
		chain.animation["idle"].time=maxLength/24;
		chain.animation["idle"].weight=1;
		chain.animation["idle"].speed=0;
	}
	
	/// <summary>
	/// Chooses strafeleft, straferight or walk from the held keys, then sets that clip's speed from
	/// horizontal movement.
	/// </summary>
	public void UpdateAnims()
	{
		var smallguy=GameObject.Find("small_guy2");
		
		if(Input.GetKey("a")||Input.GetKey("left")){smallguy.animation["strafeleft"].enabled=true;smallguy.animation["strafeleft"].weight=1;smallguy.animation.CrossFade("strafeleft");}
		else if(Input.GetKey("d")||Input.GetKey("right")){smallguy.animation["straferight"].enabled=true;smallguy.animation["straferight"].weight=1;smallguy.animation.CrossFade("straferight");}
		else
		{
			smallguy.animation["walk"].enabled=true;
			smallguy.animation.CrossFade("walk");
		}//walk
		
		var flatVelocity=rigidbody.velocity;
		flatVelocity.y=0;
		// Full clip speed is reached at 1.5 units per second, and moving along the facing negates
		// it, so 0.9 becomes -0.6.
		var animSpeed=flatVelocity.magnitude/1.5f;

		if(animSpeed>1)animSpeed=1;

		if(Vector3.Dot(transform.forward,rigidbody.velocity)>0){animSpeed=-animSpeed;}
		
		if(Input.GetKey("a")||Input.GetKey("left"))smallguy.animation["strafeleft"].speed=animSpeed;
		else if(Input.GetKey("d")||Input.GetKey("right"))smallguy.animation["straferight"].speed=animSpeed;
		else smallguy.animation["walk"].speed=animSpeed;
	}
	
	
	public void OnGUI()
	{
		if(GameObject.Find("Player").GetComponent<Game>().gamestate==Game.GAMESTATE.PLAYING)
		{
			// The filler is drawn before the background, so the background is layered over it;
			// filler width runs from 0 to 137 pixels with drawHealth clamped to 0..1.
			GUI.DrawTexture(new Rect(Screen.width/2-70,18, 137*Mathf.Clamp01(drawHealth),25), healthBarFiller);
			GUI.DrawTexture(new Rect(Screen.width/2-100,16,167, 30), healthBarBackground);
			
			GUI.TextArea(new Rect (25,25,157,128),"",GameObject.Find("Player").GetComponent<Game>().scoreStyle);
			GUI.TextArea(new Rect (183,29,157,128),score+"\n"+currentTitle+"\n"+scorecombo+"\n"+maxcombo, GameObject.Find("Player").GetComponent<Game>().scoreStyleNoBackground);
		}
		
		if(GameObject.Find("Player").GetComponent<Game>().gamestate==Game.GAMESTATE.DEAD)
		{
			GUI.TextArea(new Rect (25,25,157,128),"",GameObject.Find("Player").GetComponent<Game>().scoreStyle);
			GUI.TextArea(new Rect (183,29,157,128),score+"\n"+currentTitle+"\n"+scorecombo+"\n"+maxcombo, GameObject.Find("Player").GetComponent<Game>().scoreStyleNoBackground);
		}
		
		// The combo box is a GUITexture, so its visibility is set here on each GUI event from
		// showComboImage.
		if(showComboImage)GameObject.Find("comboBox").GetComponent<GUITexture>().enabled=true;
		else GameObject.Find("comboBox").GetComponent<GUITexture>().enabled=false;
	}
	
	public int score=0;
	private int scorecombo=0;
	public int maxcombo=0;
	public void UpdateScore(object a_score)
	{
		score+=System.Convert.ToInt32(a_score);
		scorecombo+=System.Convert.ToInt32(a_score);
		
		if(scorecombo>maxcombo)maxcombo=scorecombo;
		
		// There are thirteen thresholds, one per rank; only a score landing exactly on one starts
		// a rank-up, so 14 plus 2 passes 15 without one.
		if
		(
			score==15
			||score==30
			||score==50
			||score==80
			||score==120
			||score==180
			||score==260
			||score==350
			||score==450
			||score==600
			||score==750
			||score==1000
			||score==1500
		)
		{
			StartCoroutine(FlashComboImage());
		}
	}

	/// <summary>
	/// turnon is cast straight to bool, and every ParticleEmitter under the confetti object is
	/// switched.
	/// </summary>
	public void ToggleConfetti(object turnon)
	{
		var a=GameObject.Find("confetti");
		foreach(ParticleEmitter p in a.GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			p.emit=(bool)turnon;
		}
	}

	private Vector3 moveDirection=Vector3.zero;
	private float yrot;
	public float xrot=30;
	
	private Vector3 initialPos;
	private GameObject FatGuy;
}
