using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's scenes, as the program does.
/// </summary>
static class Game 
{
	public static void load (string scene)
	{
		Scenes.register ();
		Application.LoadLevel (scene);
		Application.RunFrame ();
		Application.RunFrame ();
	}

	public static string[] active ()
	{
		return Object.FindObjectsOfType (typeof (GameObject)).Select (o => (o as GameObject).name).ToArray ();
	}

	public static T find<T> () where T : Component
	{
		return (T) Object.FindObjectsOfType (typeof (T)) [0];
	}

	/// <summary>
	/// A board with the given chips, each its code and square ("P33"), and every other playable
	/// square free.
	/// </summary>
	public static string[,] board (params string[] pieces)
	{
		string[,] board = new string[8, 8];
		for (int i = 0; i < 64; i++)
			board [i / 8, i % 8] = Computer.boardValues [i / 8, i % 8] == -1 ? string.Empty : "+";
		foreach (string piece in pieces)
			board [int.Parse (piece.Substring (1)) / 10, int.Parse (piece.Substring (1)) % 10] = piece.Substring (0, 1);
		return board;
	}

	/// <summary>
	/// Sets the laid-out GameScene board to the given chips, with the given values, by moving its
	/// own chip objects; the rest leave the board.
	/// </summary>
	public static void arrange (params (string piece, double value)[] pieces)
	{
		List<GameObject> unused = GameBoard.chips.Cast<GameObject> ().Where (c => c != null).ToList ();
		string[,] positions = board (pieces.Select (p => p.piece).ToArray ());
		for (int i = 0; i < 64; i++) {
			GameObject tile = GameBoard.tiles [i / 8, i % 8];
			GameBoard.chips [i / 8, i % 8] = null;
			if (tile != null)
				tile.GetComponent<Tile> ().removeChip ();
		}
		unused.ForEach (c => c.SetActive (false));
		foreach (var (piece, value) in pieces) {
			int square = int.Parse (piece.Substring (1));
			GameObject chip = unused.First (c => c.GetComponent<Chip> ().getName () == piece.Substring (0, 1).ToLower ());
			unused.Remove (chip);
			chip.SetActive (true);
			chip.GetComponent<Chip> ().setChipValue (value);
			chip.GetComponent<Chip> ().setCoordinates (square);
			chip.GetComponent<Chip> ().setDama (piece.ToUpper () == piece);
			GameBoard.tiles [square / 10, square % 10].GetComponent<Tile> ().setChip (chip);
			GameBoard.chips [square / 10, square % 10] = chip;
		}
		GameBoard.chipPositions = positions;
	}
}
