using UnityEngine;

public class kingStar : MonoBehaviour {

	Transform parentPos;
	
	// Use this for initialization
	void Start () {
		parentPos = GetComponentInParent<Transform>();
		gameObject.transform.position = new Vector3(parentPos.position.x, parentPos.position.y, 0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once the parent chip is a dama, the star is pulled forward to z = -5 so it draws in
		// front of the chip.
		if(gameObject.GetComponentInParent<Chip>().isDama())
		{
			gameObject.transform.position = new Vector3(parentPos.position.x, parentPos.position.y, -5f);
		}
	}
}
