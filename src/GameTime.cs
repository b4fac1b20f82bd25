/*
 * Shows a shared static time value as minutes and seconds on the attached text mesh, refreshing it
 * every frame.
 */
using UnityEngine;

public class GameTime : MonoBehaviour {

	/// <summary>
	/// Static, so when several instances exist, the last one whose Start runs owns the mesh that
	/// Update writes to.
	/// </summary>
	private static tk2dTextMesh textMesh;
	private static float time;

	public static float Time
	{
		get
		{
			return time;		
		}
		set
		{
			time = value;
		}
		
	}

	void Start () 
	{
		textMesh = GetComponent<tk2dTextMesh> ();
	}
	
	/// <summary>
	/// The seconds are truncated, for example 125.7 becomes 2:05.
	/// </summary>
	void Update () 
	{
		//show minutes and seconds
		textMesh.text = string.Format ("{0}:{1:00}", (int)time / 60, (int)time % 60);
		textMesh.Commit ();
	}
}
