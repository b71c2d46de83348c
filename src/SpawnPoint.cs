/*
 * Marks a spawn location in the scene by an integer id and has no behavior.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
	public void Start () 
	{
	
	}
	
	public void Update () 
	{
	
	}
	public int id;
}
