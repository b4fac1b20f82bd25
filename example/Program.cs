using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part on a console: loads MainMenuScene, runs frames about 30 times a second and
/// takes one command a line from standard input, printing the screen after each.
/// </summary>
public static class Program 
{
	static void Main ()
	{
		Scenes.register ();
		Application.LoadLevel ("MainMenuScene");
		Application.RunFrame ();
		Console.WriteLine (screen ());
		BlockingCollection<string> lines = new BlockingCollection<string> ();
		new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null)
				lines.Add (line);
			lines.CompleteAdding ();
		}) { IsBackground = true }.Start ();
		string shownLevel = Application.loadedLevelName;
		while (!Application.hasQuit && !lines.IsCompleted) {
			string line;
			if (lines.TryTake (out line, 33)) {
				Console.WriteLine ("> " + line);
				command (line);
			} else {
				Application.RunFrame ();
				if (shownLevel == Application.loadedLevelName)
					continue;
			}
			shownLevel = Application.loadedLevelName;
			Console.WriteLine (screen ());
		}
	}

	/// <summary>
	/// A method name is sent to every active object, as a tapped button sends it; escape, move
	/// FROM TO, wait SECONDS and show are the host's own. A few frames run after each.
	/// </summary>
	public static void command (string line)
	{
		string[] words = line.Trim ().Split (' ');
		if (words [0] == "escape") {
			Input.PressKey (KeyCode.Escape);
		} else if (words [0] == "move" && words.Length == 3) {
			foreach (GameBoard board in Object.FindObjectsOfType (typeof (GameBoard)))
				board.playerMove (int.Parse (words [1]), int.Parse (words [2]));
		} else if (words [0] == "wait" && words.Length == 2) {
			frames (double.Parse (words [1]));
		} else if (words [0] != "show") {
			foreach (GameObject o in Object.FindObjectsOfType (typeof (GameObject)))
				o.SendMessage (words [0]);
		}
		frames (0.1);
	}

	public static void frames (double seconds)
	{
		Stopwatch clock = Stopwatch.StartNew ();
		do {
			Application.RunFrame ();
			Thread.Sleep (33);
		} while (clock.Elapsed.TotalSeconds < seconds);
	}

	/// <summary>
	/// The scene's name, its active objects, the text each text mesh shows and the sprite each
	/// sprite shows; the tiles and chips are drawn as the board.
	/// </summary>
	public static string screen ()
	{
		StringBuilder s = new StringBuilder ("== " + Application.loadedLevelName + "\nobjects:");
		foreach (GameObject o in Object.FindObjectsOfType (typeof (GameObject)))
			if (o.GetComponentInParent<Tile> () == null && o.GetComponentInParent<Chip> () == null)
				s.Append (" " + o.name);
		Dictionary<GameObject, string> shown = new Dictionary<GameObject, string> ();
		foreach (tk2dTextMesh mesh in Object.FindObjectsOfType (typeof (tk2dTextMesh))) {
			if (mesh.GetComponentInParent<Tile> () == null && mesh.GetComponentInParent<Chip> () == null)
				s.Append ("\n" + mesh.name + ": " + mesh.shownText);
			else if (mesh.transform.parent != null)
				shown [mesh.transform.parent.gameObject] = mesh.shownText;
		}
		foreach (tk2dSprite sprite in Object.FindObjectsOfType (typeof (tk2dSprite)))
			s.Append ("\n" + sprite.name + ": page " + sprite.CurrentSprite.name);
		if (Object.FindObjectsOfType (typeof (GameBoard)).Length > 0) {
			s.Append ("\n   ");
			for (int c = 0; c < 8; c++)
				s.Append (c.ToString ().PadRight (8));
			for (int r = 7; r >= 0; r--) {
				s.Append ("\n" + r + "  ");
				for (int c = 0; c < 8; c++) {
					GameObject tile = GameBoard.tiles [r, c];
					GameObject chip = tile == null ? null : tile.GetComponent<Tile> ().getChip ();
					string cell = tile == null ? "." : chip == null ? shown [tile] : GameBoard.chipPositions [r, c] + ":" + shown [chip];
					s.Append (cell.PadRight (8));
				}
			}
		}
		return s.ToString ();
	}
}
