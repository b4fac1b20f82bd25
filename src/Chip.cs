/*
 * Stores data for one chip: a name, an integer coordinate, a double value, a string and a dama
 * flag. Each is kept through a plain getter and setter pair with no checks.
 */
using UnityEngine;

public class Chip : MonoBehaviour {
	private string chipName;
	private int coordinates;
	private double chipnumber;
	private bool dama;
	private string chipString;

	public void setChipString(string chipS){
		chipString = chipS;
	}

	public string getChipString(){
		return chipString;
	}

	public void setChipValue(double value){
		chipnumber = value;
	}

	public double getChipValue(){
		return chipnumber;
	}

	/// <summary>
	/// Reads the world position from the transform each call rather than from a stored field.
	/// </summary>
	public Vector3 getPosition(){
		return gameObject.transform.position;
	}

	public void setName(string name){
		chipName = name;
	}

	public string getName(){
		return chipName;
	}

	public void setCoordinates(int coor){
		coordinates = coor;
	}

	public int getCoordinates(){
		return coordinates;
	}

	public void setDama(bool chipState){
		dama = chipState;
	}

	public bool isDama(){
		return dama;
	}

}
