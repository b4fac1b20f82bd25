/*
 * Sets the attached text mesh once at start, showing the parent Chip's number in integer or
 * whole-number mode and its string form in every other mode.
 */
using UnityEngine;

public class chipValue : MonoBehaviour {

	tk2dTextMesh textMesh;

	// Use this for initialization
	void Start () 
	{

		// && binds tighter than ||, so GameMode alone is enough, while TempMode counts only when
		// debug mode is on.
		if (PassingValues.GameMode == "integer" ||
		    PassingValues.GameMode == "wholenumber" ||
		    (PassingValues.TempMode == "integer" || PassingValues.TempMode == "wholenumber") && PassingValues.isDebugMode 
		    ){
			textMesh = GetComponent<tk2dTextMesh>();
			textMesh.text = GetComponentInParent<Chip>().getChipValue().ToString();
			textMesh.Commit ();
		}else{
			textMesh = GetComponent<tk2dTextMesh>();
			textMesh.text = GetComponentInParent<Chip>().getChipString();
			textMesh.Commit ();
		}


	}
}
