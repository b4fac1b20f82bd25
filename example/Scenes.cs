using IxdaRen.AndroidBluetoothMultiplayer.Examples;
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
		Application.AddScene ("GameScene", () => gameBoard ());
		Application.AddScene ("MultiplayerScene", multiplayerScene);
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

	/// <summary>
	/// MultiplayerMenu's panels; the room's Room opens the hidden board once both players are there.
	/// </summary>
	static void multiplayerScene ()
	{
		GameObject menuObject = new GameObject ("MultiplayerMenu");
		menuObject.AddComponent<NetworkView> ();
		MultiplayerMenu menu = menuObject.AddComponent<MultiplayerMenu> ();
		menu.hostAndJoin = panel ("hostAndJoin", true);
		menu.gameMode = panel ("gameMode", false);
		menu.room = panel ("room", false);
		menu.room.AddComponent<NetworkView> ();
		Room room = menu.room.AddComponent<Room> ();
		room.room = menu.room;
		room.hostPlayer = text ("hostPlayer", "", menu.room);
		room.challenger = text ("challenger", "", menu.room);
		room.loading = text ("loading", "", menu.room);
		room.mode = text ("mode", "", menu.room);
		GameBoard board = gameBoard ();
		board.gameObject.AddComponent<NetworkView> ();
		board.turnText = text ("turn", "", board.gameObject);
		board.gameObject.SetActive (false);
		room.GameBoard = board.gameObject;
	}

	static GameBoard gameBoard ()
	{
		GameBoard board = new GameObject ("GameBoard").AddComponent<GameBoard> ();
		text ("time", "0:00", board.gameObject).AddComponent<GameTime> ();
		board.playerScore = text ("playerScore", "0", board.gameObject);
		board.playerScore.AddComponent<ChangeText> ();
		board.computerScore = text ("computerScore", "0", board.gameObject);
		board.computerScore.AddComponent<ChangeText> ();
		return board;
	}

	static GameObject panel (string name, bool shown)
	{
		GameObject panel = new GameObject (name);
		panel.SetActive (shown);
		return panel;
	}

	static GameObject text (string name, string shown, GameObject parent)
	{
		GameObject text = new GameObject (name);
		text.transform.parent = parent.transform;
		text.AddComponent<tk2dTextMesh> ().text = shown;
		return text;
	}
}
