/*
 * At start, shows the parent Tile's operation string on the attached text mesh.
 */
using UnityEngine;

public class tileOperation : MonoBehaviour {

	tk2dTextMesh textMesh;
	// Use this for initialization
	void Start () 
	{
		textMesh = GetComponent<tk2dTextMesh>();
		textMesh.text = GetComponentInParent<Tile>().getOperation();
		textMesh.Commit ();
	}
}
