/*
 * Caches a string and rewrites the sibling tk2dTextMesh with it every frame, so callers change the
 * shown text by editing only the cache.
 */
using UnityEngine;

public class ChangeText : MonoBehaviour {
	private tk2dTextMesh textMesh;
	private string content;
	private void Awake () {
		textMesh = GetComponent<tk2dTextMesh>();
		content = textMesh.text;
	}
	
	void Update () {
		textMesh.text = content;
		textMesh.Commit();

	}

	public void setContent(string con){
		content = con;
	}

	public string getContent(){
		return content;
	}

	public void setScore(float score)
	{
		// Throws if content is not numeric; for example "10" plus 2.5 gives "12.5".
		float contentInNumber = float.Parse(content);
		contentInNumber += score;
		content = contentInNumber.ToString();
		
	}
}
