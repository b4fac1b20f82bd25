using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the tiles and chips for PassingValues.GameMode, takes the player's moves and gives the
/// computer its turn. Squares and chip codes are those of Computer. Over the network there is no
/// computer: the host plays "p", the joining side "c", and each move goes to the other board.
/// </summary>
public class GameBoard : MonoBehaviour 
{
	public static string[,] chipPositions = new string[8, 8];
	public static GameObject[,] chips = new GameObject[8, 8];
	public static GameObject[,] tiles = new GameObject[8, 8];
	/// <summary>
	/// The captures the chip that has just captured can make next, as {from, to, offset from to to
	/// the captured chip}; while it has entries the same side moves again.
	/// </summary>
	public static List<int[]> anotherMovesList = new List<int[]> ();

	public GameObject playerScore;
	public GameObject computerScore;
	public GameObject turnText;

	// The operation on each playable square of rows 0 to 7, left to right.
	static string[] operations = {
		"x / - +", "/ x + -", "- + x /", "+ - / x", "x / - +", "/ x + -", "- + x /", "+ - / x"
	};

	// Each side's 12 chips for each mode, in the order they are laid out; whole numbers are 0 to 11.
	static double[] integers = { -1, 2, -3, 4, -5, 6, -7, 8, -9, 10, -11, 12 };
	static string[] fractions = { "1/2", "1/3", "2/3", "1/4", "3/4", "1/5", "2/5", "3/5", "4/5", "1/6", "5/6", "1/8" };
	static string[] radicals = { "√1", "√2", "√3", "√4", "√5", "√6", "√7", "√8", "√9", "√10", "√11", "√12" };

	string turn = "p";
	string mySide = "p";
	bool multiplayer;
	bool gameOver;

	void Start ()
	{
		GameTime.Time = 0;
		multiplayer = Network.isServer || Network.isClient;
		if (multiplayer) {
			mySide = PassingValues.MyNaming == "1 Player" ? "p" : "c";
			turn = PassingValues.startingTurn == "1 Player" ? "p" : "c";
		}
		chipPositions = new string[8, 8];
		chips = new GameObject[8, 8];
		tiles = new GameObject[8, 8];
		anotherMovesList = new List<int[]> ();
		for (int i = 0; i < 8; i++) {
			string[] rowOperations = operations [i].Split (' ');
			int n = 0;
			for (int j = 0; j < 8; j++) {
				chipPositions [i, j] = string.Empty;
				if (Computer.boardValues [i, j] == -1)
					continue;
				GameObject tile = new GameObject ("tile " + (i * 10 + j));
				tile.transform.parent = transform;
				tile.transform.position = new Vector3 (j, i, 0f);
				tile.AddComponent<Tile> ().setCoordinates (i * 10 + j);
				tile.GetComponent<Tile> ().setOperation (rowOperations [n]);
				addText (tile).AddComponent<tileOperation> ();
				tiles [i, j] = tile;
				chipPositions [i, j] = "+";
				if (i < 3)
					addChip ("p", i * 10 + j, i * 4 + n);
				else if (i > 4)
					addChip ("c", i * 10 + j, (i - 5) * 4 + n);
				n++;
			}
		}
	}

	void addChip (string side, int square, int number)
	{
		GameObject chip = new GameObject (side + " " + square);
		chip.transform.parent = transform;
		chip.transform.position = tiles [square / 10, square % 10].transform.position;
		Chip script = chip.AddComponent<Chip> ();
		script.setName (side);
		script.setCoordinates (square);
		if (PassingValues.GameMode == "fraction") {
			string[] fraction = fractions [number].Split ('/');
			script.setChipValue (double.Parse (fraction [0]) / double.Parse (fraction [1]));
			script.setChipString (fractions [number]);
		} else if (PassingValues.GameMode == "radical") {
			script.setChipValue (Math.Sqrt (double.Parse (radicals [number].Substring (1))));
			script.setChipString (radicals [number]);
		} else {
			script.setChipValue (PassingValues.GameMode == "integer" ? integers [number] : number);
			script.setChipString (script.getChipValue ().ToString ());
		}
		addText (chip).AddComponent<chipValue> ();
		GameObject star = new GameObject ("star");
		star.transform.parent = chip.transform;
		star.AddComponent<kingStar> ();
		tiles [square / 10, square % 10].GetComponent<Tile> ().setChip (chip);
		chips [square / 10, square % 10] = chip;
		chipPositions [square / 10, square % 10] = side;
	}

	GameObject addText (GameObject parent)
	{
		GameObject text = new GameObject ("text");
		text.transform.parent = parent.transform;
		text.AddComponent<tk2dTextMesh> ();
		return text;
	}

	/// <summary>
	/// Runs every frame while the game runs: the clock goes on and, on its turn, the computer
	/// moves; over the network the turn text names the player to move.
	/// </summary>
	void Update ()
	{
		if (gameOver)
			return;
		GameTime.Time += Time.deltaTime;
		if (multiplayer) {
			turnText.GetComponent<tk2dTextMesh> ().text = turn == mySide ? PassingValues.MyNaming : PassingValues.OpponentNaming;
			turnText.GetComponent<tk2dTextMesh> ().Commit ();
		} else if (turn == "c") {
			int[] move = DumbAI.computerMove ();
			// DumbAI leaves the move at {0, 0, 0, 0} when it finds none.
			if (move [0] == move [1])
				endGame ();
			else
				makeMove (move [0], move [1], move [2] == 1 ? move [1] + move [3] : -1);
		}
	}

	/// <summary>
	/// The player's tap on a chip and then on a square. Anything but a legal move on the player's
	/// turn is logged and changes nothing.
	/// </summary>
	public void playerMove (int from, int to)
	{
		int take = -1;
		if (gameOver || turn != mySide) {
			Debug.Log ("Not your turn");
			return;
		}
		if (!DumbAI.isInBound (from) || !DumbAI.isInBound (to) || chipPositions [from / 10, from % 10].ToLower () != turn || chipPositions [to / 10, to % 10] != "+") {
			Debug.Log ("No chip of yours on " + from + ", or no free square on " + to);
			return;
		}
		if (anotherMovesList.Count > 0) {
			foreach (int[] move in anotherMovesList)
				if (move [0] == from && move [1] == to)
					take = to + move [2];
			if (take == -1) {
				Debug.Log ("The chip on " + anotherMovesList [0] [0] + " must capture again");
				return;
			}
		} else if (!Computer.canMove (from, to, chipPositions)) {
			if (!Computer.canTakeChip (from, to, chipPositions)) {
				Debug.Log ("The chip on " + from + " can't move to " + to);
				return;
			}
			take = Computer.chipToTake (from, to, chipPositions);
		}
		if (multiplayer)
			networkView.RPC ("moveChip", RPCMode.Others, from, to, take);
		makeMove (from, to, take);
	}

	/// <summary>
	/// The other player's move, carried out here as there.
	/// </summary>
	[RPC]
	void moveChip (int from, int to, int take)
	{
		makeMove (from, to, take);
	}

	/// <summary>
	/// Carries out a move of either side; take is the captured square, or -1 for none.
	/// </summary>
	void makeMove (int from, int to, int take)
	{
		string side = chipPositions [from / 10, from % 10];
		GameObject chip = chips [from / 10, from % 10];
		Tile landing = tiles [to / 10, to % 10].GetComponent<Tile> ();
		tiles [from / 10, from % 10].GetComponent<Tile> ().removeChip ();
		landing.setChip (chip);
		chipPositions [from / 10, from % 10] = "+";
		chips [from / 10, from % 10] = null;
		chipPositions [to / 10, to % 10] = side;
		chips [to / 10, to % 10] = chip;
		chip.transform.position = landing.getPosition ();
		chip.GetComponent<Chip> ().setCoordinates (to);
		anotherMovesList = new List<int[]> ();
		if (take != -1) {
			GameObject taken = chips [take / 10, take % 10];
			float score = DumbAI.computeOperation (chip.GetComponent<Chip> ().getChipValue (), taken.GetComponent<Chip> ().getChipValue (), landing.getOperation ());
			// Weighted as DumbAI weighs a dama's captures: twice, or four times for a dama taken.
			if (Computer.isDama (to, chipPositions))
				score *= Computer.isDama (take, chipPositions) ? 4 : 2;
			chipPositions [take / 10, take % 10] = "+";
			chips [take / 10, take % 10] = null;
			tiles [take / 10, take % 10].GetComponent<Tile> ().removeChip ();
			taken.SetActive (false);
			(side.ToLower () == "p" ? playerScore : computerScore).GetComponent<ChangeText> ().setScore (score);
		}
		if ((side == "p" && to / 10 == 7) || (side == "c" && to / 10 == 0)) {
			chipPositions [to / 10, to % 10] = side.ToUpper ();
			chip.GetComponent<Chip> ().setDama (true);
		}
		for (int pos = 0; take != -1 && pos < 78; pos++)
			if (DumbAI.isInBound (pos) && chipPositions [pos / 10, pos % 10] == "+" && Computer.canTakeChip (to, pos, chipPositions))
				anotherMovesList.Add (new int[] { to, pos, Computer.chipToTake (to, pos, chipPositions) - pos });
		if (anotherMovesList.Count == 0) {
			turn = turn == "p" ? "c" : "p";
			if ((turn == "p" || multiplayer) && Computer.generateMoves (turn == "p" ? "player" : "opponent", chipPositions).Count == 0)
				endGame ();
		}
	}

	void endGame ()
	{
		gameOver = true;
		Debug.Log ("Game over. Player: " + playerScore.GetComponent<ChangeText> ().getContent () + ", computer: " + computerScore.GetComponent<ChangeText> ().getContent ());
	}
}
