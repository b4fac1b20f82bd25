/*
 * Plays and checks the checkers game on its GameScene board through the static `GameBoard` arrays,
 * the menu commands and `Computer`/`DumbAI`. Most checks start a game in a mode, place chips with
 * `Game.arrange` or build a bare position with `Game.board`, then make moves and read
 * `chipPositions`, the chip objects and the score texts. Squares are written as row times ten plus
 * column, so 21 is row 2, column 1. The board state is static, so each check sets it up again
 * before using it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests 
{
	/// <summary>
	/// Set by `newGame` and by the first check; `playerMove` and the score texts are reached
	/// through it.
	/// </summary>
	GameBoard board;

	/// <summary>
	/// The mode is set before the scene loads so the board that is laid out uses that mode's chips.
	/// </summary>
	void newGame (string mode)
	{
		PassingValues.GameMode = mode;
		Game.load ("GameScene");
		board = Game.find<GameBoard> ();
	}

	/// <summary>
	/// Counts the squares in `chipPositions` holding exactly this code, so "c" does not count
	/// computer damas ("C").
	/// </summary>
	int count (string code)
	{
		return GameBoard.chipPositions.Cast<string> ().Count (p => p == code);
	}

	/// <summary>
	/// One frame runs first so the text mesh shows the score after the last move.
	/// </summary>
	string score (GameObject text)
	{
		Application.RunFrame ();
		return text.GetComponent<tk2dTextMesh> ().shownText;
	}

	[Fact]
	public void aGameAgainstTheComputer ()
	{
		Game.load ("MainMenuScene");
		Program.command ("WholeClick");
		board = Game.find<GameBoard> ();
		Assert.Equal ("GameScene", Application.loadedLevelName);
		Assert.Equal ("x", GameBoard.tiles [0, 1].GetComponent<Tile> ().getOperation ());
		Assert.Equal ("x", GameBoard.tiles [7, 6].GetComponent<Tile> ().getOperation ());
		// Column `(r + 1) % 2` gives the first dark square of each row, e.g. row 0 gives column 1
		// and row 3 gives column 0: player chips, then two free rows, then computer chips.
		Assert.Equal (new[] { "p", "p", "+", "+", "c", "c" }, new[] { 0, 2, 3, 4, 5, 7 }.Select (r => GameBoard.chipPositions [r, (r + 1) % 2]));
		Assert.Equal (11d, GameBoard.chips [7, 6].GetComponent<Chip> ().getChipValue ());
		Assert.Same (GameBoard.chips [0, 1], GameBoard.tiles [0, 1].GetComponent<Tile> ().getChip ());

		Program.command ("move 21 32");
		Assert.Equal ("p", GameBoard.chipPositions [3, 2]);
		Assert.Equal (GameBoard.tiles [3, 2].transform.position.x, GameBoard.chips [3, 2].transform.position.x);
		// Squares 40 to 63 are rows 5 to 7; 11 computer chips there and 12 overall means the
		// computer has answered with one chip leaving those rows, and nothing was taken.
		Assert.Equal (11, Enumerable.Range (40, 24).Count (s => GameBoard.chipPositions [s / 8, s % 8] == "c"));
		Assert.Equal (12, count ("c"));

		// A copy is kept because the illegal jump from 10 to 30 must leave every square unchanged.
		string[,] before = (string[,]) GameBoard.chipPositions.Clone ();
		Program.command ("move 10 30");
		Assert.Equal (before, GameBoard.chipPositions);
	}

	[Fact]
	public void eachModeLaysOutItsOwnChips ()
	{
		newGame ("fraction");
		Application.RunFrame ();
		Assert.Equal (0.75, GameBoard.chips [1, 0].GetComponent<Chip> ().getChipValue ());
		Assert.Equal ("3/4", GameBoard.chips [1, 0].GetComponentInParent<Chip> ().getChipString ());
		newGame ("radical");
		Assert.Equal (Math.Sqrt (12), GameBoard.chips [7, 6].GetComponent<Chip> ().getChipValue ());
		newGame ("integer");
		Assert.Equal (-3d, GameBoard.chips [0, 5].GetComponent<Chip> ().getChipValue ());
	}

	[Fact]
	public void aCaptureScoresByTheLandingTileAndDamasWeighIt ()
	{
		// Each case captures a computer chip of value 3 with a chip of value 6; the score doubles
		// when the mover is a dama and again when the taken chip is one too: 2, 4, 8.
		foreach (var (mover, taken, expected) in new[] { ("p21", "c32", "2"), ("P21", "c32", "4"), ("P21", "C32", "8") }) {
			newGame ("wholenumber");
			// `c76` keeps a computer chip on the board besides the one taken.
			Game.arrange ((mover, 6), (taken, 3), ("c76", 0));
			board.playerMove (21, 43);
			Assert.Equal ("+", GameBoard.chipPositions [3, 2]);
			Assert.False (GameBoard.chips [4, 3] == null);
			Assert.Equal (expected, score (board.playerScore));
		}
	}

	[Fact]
	public void aChipReachingTheFarRowBecomesADama ()
	{
		newGame ("wholenumber");
		Game.arrange (("p61", 1), ("c12", 1));
		board.playerMove (61, 72);
		Application.RunFrame ();
		Assert.Equal ("P", GameBoard.chipPositions [7, 2]);
		Assert.True (GameBoard.chips [7, 2].GetComponent<Chip> ().isDama ());
		Assert.Equal ("C", GameBoard.chipPositions [0, 1]);
	}

	[Fact]
	public void thePlayerCapturesAgainWithTheSameChip ()
	{
		newGame ("wholenumber");
		Game.arrange (("p21", 5), ("p01", 1), ("c32", 1), ("c54", 1), ("c76", 1));
		board.playerMove (21, 43);
		// After the jump to 43, the only pending follow-up is the next capture from 43 to 65.
		Assert.Equal (new[] { 43, 65, -11 }, GameBoard.anotherMovesList.Single ());
		// While that capture is pending, another chip's move is refused and 01 keeps its chip.
		board.playerMove (01, 12);
		Assert.Equal ("p", GameBoard.chipPositions [0, 1]);
		board.playerMove (43, 65);
		// Both jumps took chips, so only `c76` is left.
		Assert.Equal (1, count ("c"));
		Assert.Empty (GameBoard.anotherMovesList);
	}

	[Fact]
	public void theComputerCapturesAgainWithTheSameChip ()
	{
		newGame ("wholenumber");
		Game.arrange (("p07", 1), ("p54", 2), ("p32", 2), ("c65", 8));
		board.playerMove (07, 16);
		// Two frames let the computer make its capture and then its second one with the same chip.
		Application.RunFrame ();
		Application.RunFrame ();
		Assert.Equal ("c", GameBoard.chipPositions [2, 1]);
		Assert.Equal (1, count ("p"));
		Assert.Equal ("10", score (board.computerScore));
	}

	[Fact]
	public void theComputerTakesItsBestScoringMove ()
	{
		newGame ("wholenumber");
		Game.arrange (("p43", 2), ("p45", 2), ("c54", 3));
		Assert.Equal (new[] { 54, 36, 1, 9 }, DumbAI.computerMove ());
		// Dividing by zero yields 0 instead of infinity.
		Assert.Equal (0f, DumbAI.computeOperation (3, 0, "/"));
	}

	[Fact]
	public void aDamaMovesAndCapturesOnItsDiagonalsOnly ()
	{
		string[,] state = Game.board ("P33");
		// 33 to 35 and 33 to 47 are not diagonal steps, so a dama cannot make them.
		Assert.False (Computer.canMove (33, 35, state));
		Assert.False (Computer.canMove (33, 47, state));
		state = Game.board ("C77", "p44");
		Assert.True (Computer.canTakeChip (77, 33, state));
		Assert.Equal (44, Computer.chipToTake (77, 33, state));
		// 77 to 66 jumps no chip and 77 to 71 is not diagonal; from 70, the dama's own chip on 61
		// blocks the way to 52.
		Assert.False (Computer.canTakeChip (77, 66, state));
		Assert.False (Computer.canTakeChip (77, 71, state));
		Assert.False (Computer.canTakeChip (70, 43, Game.board ("P70", "p61", "c52")));
	}

	[Fact]
	public void aPlainChipCapturesByJumpingAnOpponent ()
	{
		string[,] state = Game.board ("p21", "p45", "c32");
		Assert.True (Computer.canTakeChip (21, 43, state));
		// From 45 the jumped square 54 is empty, 21 to 65 is too far, and 45 to 27 would jump the
		// player's own chip.
		Assert.False (Computer.canTakeChip (45, 63, state));
		Assert.False (Computer.canTakeChip (21, 65, state));
		Assert.False (Computer.canTakeChip (45, 27, Game.board ("p45", "p36")));
	}

	[Fact]
	public void theComputersDamaScansEachDiagonalUpToAChipOrTheEdge ()
	{
		GameBoard.chipPositions = Game.board ("C70", "p61", "p52");
		GameBoard.anotherMovesList.Clear ();
		int[] move = DumbAI.computerMove ();
		// Two player chips back to back block the dama's only diagonal, and the first two entries
		// of the result come back equal.
		Assert.Equal (move [0], move [1]);
		GameBoard.chipPositions = Game.board ("C16", "p25", "p34");
		// The scan toward 25 stops at that chip, since 34 behind it is taken, so the dama goes to
		// one of the free squares 05, 07 or 27.
		Assert.Contains (DumbAI.computerMove () [1], new[] { 5, 7, 27 });
	}

	[Fact]
	public void theSearchLooksAheadAndThePlayerRepliesWithItsBest ()
	{
		string[,] state = Game.board ("p21", "c76");
		// A negative depth must still give back a board, not null.
		Computer.depth = -1;
		Assert.NotNull (Computer.MinMax (state));
		Computer.depth = 2;
		// At depth 2 the player's best reply moves the chip from 21 to row 3, column 0.
		Assert.Equal ("p", Computer.MinMove (state) [3, 0]);
	}
}
