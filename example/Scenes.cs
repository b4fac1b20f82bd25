using UnityEngine;

/// <summary>
/// Plays the part of the game's scenes, which are not written: each builder makes a scene's
/// objects, adds their scripts and sets their fields as the scene would.
/// </summary>
public static class Scenes 
{
	public static void register ()
	{
		Application.AddScene ("MainMenuScene", mainMenuScene);
		Application.AddScene ("GameScene", gameScene);
	}

	static void mainMenuScene ()
	{
		MainMenu menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.menuButton = panel ("menuButton", true);
		menu.gameModeButton = panel ("gameModeButton", false);
		menu.howTo = panel ("howTo", false);
		menu.aboutUs = panel ("aboutUs", false);
		menu.tutorial = new GameObject ("tutorial");
		menu.tutorial.transform.parent = menu.howTo.transform;
		tk2dSprite sprite = menu.tutorial.AddComponent<tk2dSprite> ();
		// The tutorial's pages are blank placeholders that have only their names.
		sprite.Collection = new tk2dSpriteCollectionData ();
		sprite.Collection.spriteDefinitions = new tk2dSpriteDefinition[8];
		for (int i = 0; i < 8; i++) {
			sprite.Collection.spriteDefinitions [i] = new tk2dSpriteDefinition ();
			sprite.Collection.spriteDefinitions [i].name = (i + 1) + "";
		}
	}

	static void gameScene ()
	{
		text ("time", "0:00").AddComponent<GameTime> ();
		GameBoard board = new GameObject ("GameBoard").AddComponent<GameBoard> ();
		board.playerScore = text ("playerScore", "0");
		board.playerScore.AddComponent<ChangeText> ();
		board.computerScore = text ("computerScore", "0");
		board.computerScore.AddComponent<ChangeText> ();
	}

	static GameObject panel (string name, bool shown)
	{
		GameObject panel = new GameObject (name);
		panel.SetActive (shown);
		return panel;
	}

	static GameObject text (string name, string shown)
	{
		GameObject text = new GameObject (name);
		text.AddComponent<tk2dTextMesh> ().text = shown;
		return text;
	}
}
