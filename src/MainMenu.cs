/*
 * Runs the main menu by switching which panel GameObjects are active and loading scenes.
 * Single-player buttons store the chosen mode in PassingValues.GameMode before loading GameScene.
 * The how-to panel holds a tutorial sprite that steps through pages named 1 to 8.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public GameObject menuButton;
	public GameObject gameModeButton;
	public GameObject howTo;
	public GameObject tutorial;
	public GameObject aboutUs;
	int tutorialId = 1;

	void Awake ()
	{

	}

	void Update ()
	{
		// Escape only acts while the how-to panel is showing, and it returns to the menu buttons.
		if(Input.GetKeyDown(KeyCode.Escape) && howTo.activeSelf)
		{
			howTo.SetActive (false);
			menuButton.SetActive (true);
		}
	}

	public void SingleClick()
	{
		menuButton.SetActive (false);
		gameModeButton.SetActive (true);
	}

	public void MultiClick()
	{
		Application.LoadLevel ("MultiplayerScene");
	}
	
	public void HowToClick()
	{
		menuButton.SetActive (false);
		gameModeButton.SetActive (false);
		howTo.SetActive (true);
	}

	public void AboutClick()
	{
		menuButton.SetActive (false);
		aboutUs.SetActive (true);
	}

	public void ExitClick()
	{
		Application.Quit ();
	}

	public void IntegerClick ()
	{
		// The mode goes into a static property, so it keeps its value across the scene load that
		// follows.
		PassingValues.GameMode = "integer";
		Application.LoadLevel ("GameScene");
	}

	public void WholeClick ()
	{
		PassingValues.GameMode = "wholenumber";
		Application.LoadLevel ("GameScene");
	}

	public void FractionClick ()
	{
		PassingValues.GameMode = "fraction";
		Application.LoadLevel ("GameScene");
	}

	public void RadicalClick ()
	{
		PassingValues.GameMode = "radical";
		Application.LoadLevel ("GameScene");
	}

	public void BackClick ()
	{
		menuButton.SetActive (true);
		gameModeButton.SetActive (false);
	}

	public void nextClick ()
	{
		// The page stops at 8, so pressing next on page 8 applies page 8 again.
		if (tutorialId < 8) {
			tutorialId +=1;
		}

		// Sprites are looked up by the page number as text, for example page 3 uses the sprite
		// named "3".
		int spriteId = tutorial.GetComponent<tk2dSprite> ().GetSpriteIdByName (tutorialId + "");
		tutorial.GetComponent<tk2dSprite> ().spriteId = spriteId;

		Debug.Log (tutorial.GetComponent<tk2dSprite> ().spriteId);
	}

	public void prevClick ()
	{
		// The page stops at 1, which is also the page the counter starts on.
		if (tutorialId > 1) {
			tutorialId -= 1;
		}

		int spriteId = tutorial.GetComponent<tk2dSprite> ().GetSpriteIdByName (tutorialId + "");
		tutorial.GetComponent<tk2dSprite> ().spriteId = spriteId;

		Debug.Log (tutorial.GetComponent<tk2dSprite> ().spriteId);
	}

	public void aboutUsBack ()
	{
		aboutUs.SetActive (false);
		menuButton.SetActive (true);
	}
}
