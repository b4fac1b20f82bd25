/*
 * Stores per-tile board data on a GameObject through plain getters and setters: a type, an integer
 * coordinate, an operation string and the chip currently on the tile. getPosition returns the
 * transform's world position.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	GameObject chip;
	string type;
	int coordinates;
	string operation;



	public void setOperation(string op)
	{
		operation = op;
	}

	public string getOperation()
	{
		return operation;
	}

	public void setCoordinates(int coor)
	{
		coordinates = coor;
	}
	
	public int getCoordinates()
	{
		return coordinates;
	}

	public void setType(string typ)
	{
		type = typ;
	}

	public string getType()
	{
		return type;
	}

	public Vector3 getPosition()
	{
		return gameObject.transform.position;
	}

	public void setChip(GameObject newChip)
	{
		chip = newChip;
	}

	public void removeChip()
	{
		chip = null;
	}
	
	public GameObject getChip()
	{
		return chip;
	}
	
	public bool hasChip()
	{
		// This comparison uses Unity's null check, so a destroyed chip that is still referenced
		// counts as absent.
		if (chip != null)
			return true;
		else
			return false;
	}

}
