using UnityEngine;

/// <summary>
/// Fades a full-screen texture from clear to black over about a second.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeTexture;
	float alpha=0;
	bool fading=false;
	
	public void fadeOut()
	{
		fading=true;
	}
	
	public void Update()
	{
		if(fading)alpha=Mathf.Clamp01(alpha+Time.deltaTime);
	}
	
	public void OnGUI()
	{
		if(alpha>0)
		{
			GUI.color=new Color(0,0,0,alpha);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fadeTexture);
		}
	}
}
