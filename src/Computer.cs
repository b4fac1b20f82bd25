/*
 * Picks the computer's move in a draughts-style game, held as an 8x8 string board, by a
 * fixed-depth minimax search. computerMove resets the static depth counter and calls MinMax, which
 * alternates MaxMove for the "c"/"C" side and MinMove for the "p"/"P" side. Each level asks
 * generateMoves for candidate boards, and generateMoves relies on canMove, canTakeChip and
 * chipToTake, which all read squares encoded as row*10+column. Leaf boards are scored by Value
 * with the boardValues weights, and the chosen board is only written to the Unity log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Computer {
	/// <summary>
	/// Ply counter shared by MaxMove and MinMove; every call raises it on entry and lowers it on
	/// each return path, so it is back at -1 once the root call returns.
	/// </summary>
	public static int depth = -1;
	/// <summary>
	/// Square weights indexed [row, column]: -1 marks squares whose row plus column is even, and
	/// the rest hold 0 to 20. The table is symmetric under a half-turn, e.g. [0,1] and [7,6] both
	/// hold 17.
	/// </summary>
	public static int[,] boardValues = new int[,] {
		{-1, 17, -1, 7, -1, 4, -1, 20},
		{5, -1, 11, -1, 14, -1, 3, -1},
		{-1, 3, -1, 12, -1, 9, -1, 5},
		{16, -1, 1, -1, 0, -1, 11, -1},
		{-1, 11, -1, 0, -1, 1, -1, 16},
		{5, -1, 9, -1, 12, -1, 3, -1},
		{-1, 3, -1, 14, -1, 11, -1, 5},
		{20, -1, 4, -1, 7, -1, 17, -1}
	};

	public static void computerMove() {
		// Resetting makes the root MaxMove run at ply 0, so the cut-off at ply 4 falls after four
		// moves: computer, player, computer, player.
		depth = -1;
		// MinMax returns a whole board rather than a move, and that board is what gets logged.
		Debug.Log(MinMax(GameBoard.chipPositions));
	}

	public static string[,] MinMax(string[,] boardState) {
		// The root is the computer's turn, so the search starts on the maximizing side. The board
		// returned is the leaf chosen at the bottom of the tree, passed up unchanged through every
		// level, not the board after the first move.
		return MaxMove(boardState);
	}

	public static string[,] MaxMove(string[,] boardState) {
		string[,] bestMove = null;
		// depth is the ply of this board: raised on the way down and lowered on every return, so
		// a board past ply 3 is returned as it stands, to be scored.
		depth++;
		// The computer's pieces, "c" and "C", are the side that generateMoves calls "opponent".
		List<Moves> moves = generateMoves ("opponent", boardState);
		foreach (Moves m in moves) {
			// The ply test sits inside the loop, so a board at ply 4 is returned only while its
			// side still has a move. With no moves the loop is skipped and null comes back at any
			// ply, which Value scores as -100.
			if (depth > 3) {
				depth--;
				return boardState;
			}
			string[,] evaluated = MinMove (m.move);
			// The first evaluated board is kept whatever it scores, then any that scores higher.
			if (bestMove == null || Value (evaluated) > Value (bestMove)) {
				bestMove = evaluated;
			}
		}
		depth--;
		return bestMove;
	}

	public static string[,] MinMove(string[,] boardState) {
		string[,] bestMove = null;
		depth++;
		// The player's pieces are "p" and "P".
		List<Moves> moves = generateMoves ("player", boardState);
		foreach (Moves m in moves) {
			if (depth > 3) {
				depth--;
				return boardState;
			}
			string[,] evaluated = MaxMove (m.move);
			// The player's best reply is the board with the lowest computer-minus-player score.
			if (bestMove == null || Value (evaluated) < Value (bestMove)) {
				bestMove = evaluated;
			}
		}
		depth--;
		return bestMove;
	}

	/// <summary>
	/// Scores a board as computer points minus player points: each piece adds its square's weight,
	/// doubled for a dama ("C" or "P"). E.g. a "C" on [7,0] adds 40 and a "p" on [3,4] subtracts 0;
	/// a board with no pieces scores 0.
	/// </summary>
	public static int Value(string[,] pBoard) {
		if (pBoard == null) {
			// MaxMove and MinMove return null when the side to move has no candidate boards; -100
			// gives such a result a fixed score in their comparisons.
			return -100;
		}
		int pPoints = 0;
		int cPoints = 0;
		for (int i = 0; i < boardValues.GetLength (0); i++) {
			for (int j = 0; j < boardValues.GetLength (1); j++) {
				if (pBoard [i, j] == "c") {
					cPoints += boardValues [i, j];
				} else if (pBoard [i, j] == "C") {
					cPoints += (boardValues [i, j] * 2);
				} else if (pBoard [i, j] == "p") {
					pPoints += boardValues [i, j];
				} else if (pBoard [i, j] == "P"){
					pPoints += (boardValues [i, j] * 2);
				}
			}
		}
		return cPoints - pPoints;
	}

	/// <summary>
	/// Builds one board per step or capture accepted by canMove or canTakeChip for the side in
	/// pWhosTurn; any value other than "player" or "opponent" yields an empty list. Targets are
	/// only "+" squares, and canTakeChip is tried only when canMove fails, so each piece-and-target
	/// pair gives at most one board. Captures are single jumps, with nothing chained from the
	/// landing square.
	/// </summary>
	public static List<Moves> generateMoves(string pWhosTurn, string[,] pBoard) {
		List<Moves> moveList = new List<Moves> ();
		// Every candidate is built on a Clone, so the input is not modified.
		List<int> available = new List<int> ();
		for (int i = 0; i < pBoard.GetLength (0); i++) {
			for (int j = 0; j < pBoard.GetLength (1); j++) {
				if (pBoard [i, j] == "+") {
					Debug.Log ("i*10: " + i * 10 + "+ x: " + j + " = " + (i * 10 + j));
					// Squares are encoded as row*10+column, e.g. [3,4] becomes 34, and decoded
					// with /10 and %10.
					available.Add (i * 10 + j);
				}
			}
		}
		if (pWhosTurn == "player") {
			for (int i = 0; i < pBoard.GetLength (0); i++) {
				for (int j = 0; j < pBoard.GetLength (1); j++) {
					if (pBoard [i, j] == "p" || pBoard [i, j] == "P") {
						foreach (int pos in available) {
							if (canMove(i * 10 + j, pos, pBoard)) {
								string[,] newBoard = (string[,]) pBoard.Clone ();
								string temp = newBoard [i, j];
								newBoard [i, j] = "+";
								newBoard [pos / 10, pos % 10] = temp;
								Moves m = new Moves ();
								m.move = newBoard;
								moveList.Add (m);
							} else if (canTakeChip(i * 10 + j, pos, pBoard)) {
								string[,] newBoard = (string[,]) pBoard.Clone ();
								string temp = newBoard [i, j];
								// chipToTake reads the original board, so the moving piece is
								// still on its square while the path is walked.
								int takeChip = chipToTake (i * 10 + j, pos, pBoard);
								newBoard [takeChip / 10, takeChip % 10] = "+";
								newBoard [i, j] = "+";
								newBoard [pos / 10, pos % 10] = temp;
								Moves m = new Moves ();
								m.move = newBoard;
								moveList.Add (m);
							}
						}
					}
				}
			}
		} else if (pWhosTurn == "opponent") {
			for (int i = 0; i < pBoard.GetLength (0); i++) {
				for (int j = 0; j < pBoard.GetLength (1); j++) {
					if (pBoard [i, j] == "c" || pBoard [i, j] == "C") {
						for (int n = 0; n < available.Count; n++) {
							Debug.Log ("Available: " + available [n]);
							if (canMove (i * 10 + j, available[n], pBoard)) {
								string[,] newBoard = (string[,]) pBoard.Clone ();
								string temp = newBoard [i, j];
								newBoard [i, j] = "+";
								newBoard [available [n] / 10, available[n] % 10] = temp;
								Moves m = new Moves ();
								m.move = newBoard;
								moveList.Add (m);
							} else if (canTakeChip(i * 10 + j, available[n], pBoard)) {
								string[,] newBoard = (string[,]) pBoard.Clone ();
								string temp = newBoard [i, j];
								int takeChip = chipToTake (i * 10 + j, available[n], pBoard);
								newBoard [takeChip / 10, takeChip % 10] = "+";
								newBoard [i, j] = "+";
								newBoard [available[n] / 10, available[n] % 10] = temp;
								Moves m = new Moves ();
								m.move = newBoard;
								moveList.Add (m);
							}
						}
					}
				}
			}
		}
		return moveList;
	}

	/// <summary>
	/// Tests a non-capturing move between two encoded squares. A dama may slide any distance along
	/// a diagonal while every square up to and including pos is open; a plain "c" steps to a lower
	/// row and a plain "p" to a higher one. From 34, "c" may reach 25 or 23 and "p" 43 or 45. The
	/// plain case does not check that pos is empty, because generateMoves passes only "+" squares.
	/// </summary>
	public static bool canMove (int chip, int pos, string[,] currentState) {
		bool canMove = true;
		bool myMove = false;
		if (isDama (chip, currentState)) {
			// A dama moves along its diagonals only.
			if (Mathf.Abs (pos / 10 - chip / 10) != Mathf.Abs (pos % 10 - chip % 10)) {
				return false;
			}
			string upOrDown = string.Empty;
			string leftOrRight = string.Empty;

			//Calculate direction of chip and position.
			if (pos % 10 > chip % 10) {
				leftOrRight = "left";
			} else if (pos % 10 < chip % 10) {
				leftOrRight = "right";
			}

			if (pos / 10 > chip / 10) {
				upOrDown = "up";
			} else if (pos / 10 < chip / 10) {
				upOrDown = "down";
			}

			//Calculate direction to increment and check to see if available to move freely.
			int addedNumber = 1;

			// A column step is ±1 and a row step ±10, so each diagonal is one of +9, +11, -9 or
			// -11. E.g. 22 to 55 is "left" and "up", giving 11 and the path 33, 44, 55.
			if (leftOrRight == "right" && upOrDown == "up") {
				addedNumber = 9;
			} else if (leftOrRight == "left" && upOrDown == "up") {
				addedNumber = 11;
			}  else if (leftOrRight == "right" && upOrDown == "down") {
				addedNumber = -11;
			} else if (leftOrRight == "left" && upOrDown == "down") {
				addedNumber = -9;
			}

			int newPosition = chip;

			// Setting newPosition to pos is how the walk exits at the first blocked square; pos
			// itself is checked too.
			while (newPosition != pos) {
				newPosition += addedNumber;
				string chipAtNewPosition = currentState [newPosition / 10, newPosition % 10];
				if (chipAtNewPosition != string.Empty && chipAtNewPosition != "+") {
					canMove = false;
					newPosition = pos;
				}
			}
			return canMove;
		} else {
			if (currentState [chip / 10, chip % 10] == "c") {
				if ((chip - 9 == pos) || (chip - 11 == pos)) {
					myMove = true;
				}
			} else if (currentState [chip / 10, chip % 10] == "p") {
				if ((chip + 9 == pos) || (chip + 11 == pos)) {
					myMove = true;
				}
			}
		}
		return myMove;
	}

	/// <summary>
	/// Tests a capture between two encoded squares. For a dama the step is the signed square
	/// difference over the row distance, e.g. 26 to 53 gives 27/3 = 9. A plain piece may jump in
	/// any of the four diagonal directions, backwards included, because only the distances are
	/// checked.
	/// </summary>
	public static bool canTakeChip(int chip, int pos, string[,] currentState) {
		bool canTake = false;
		if (isDama (chip, currentState)) {
			if (Mathf.Abs (pos / 10 - chip / 10) != Mathf.Abs (pos % 10 - chip % 10)) {
				return false;
			}
			string chipValue = currentState[chip / 10, chip % 10];

			int addedNumber = (pos - chip) / Mathf.Abs (pos / 10 - chip / 10);

			int newPosition = chip;

			int numOfChipsBy = 0;

			while (newPosition != pos) {
				newPosition += addedNumber;
				string chipAtNewPosition = currentState [newPosition / 10, newPosition % 10];
				if (chipAtNewPosition != string.Empty && chipAtNewPosition != "+") {
					// chipValue is "C" or "P" here, so both the dama letter and its lower-case
					// plain letter count as the same side.
					if (chipAtNewPosition != chipValue && chipAtNewPosition != chipValue.ToLower ()) {
						numOfChipsBy++;
					} else {
						// A chip of the king's own side blocks the path.
						return false;
					}
				}
			}
			// A king capture is allowed only when exactly one opponent's chip is on the path.
			if (numOfChipsBy > 0 && numOfChipsBy < 2) {
				canTake = true;
			}
		} else {
			string chipValue = currentState [chip / 10, chip % 10];
			Debug.Log("pos:" + pos + " chip:" + chip);
			// A plain jump lands two diagonal steps away, over an opponent's chip on the midpoint,
			// e.g. chip 53 to pos 31 jumps 42.
			if (Mathf.Abs (pos / 10 - chip / 10) == 2 && Mathf.Abs (pos % 10 - chip % 10) == 2) {
				int midChipPos = (pos - chip) / 2 + chip;
				Debug.Log("midChipPos: " + midChipPos);
				string oppChip = currentState [midChipPos / 10, midChipPos % 10];
				// chipValue is lower case here, so lowering the midpoint's letter treats plain and
				// dama pieces of the mover's side alike.
				if (oppChip != "+" && oppChip.ToLower () != chipValue) {
					canTake = true;
				}
			}
		}
		return canTake;
	}

	/// <summary>
	/// Upper-case letters mark a dama.
	/// </summary>
	public static bool isDama(int chip, string[,] currentState) {
		bool isDama = false;
		if (currentState [chip / 10, chip % 10] == "C" || currentState [chip / 10, chip % 10] == "P") {
			isDama = true;
		}
		return isDama;
	}

	/// <summary>
	/// Returns the encoded square of the piece that a capture removes. For a dama it walks the path
	/// as canTakeChip does and keeps the last other-side piece it sees. generateMoves calls it only
	/// after canTakeChip has required exactly one such piece. If none is found the result stays 0.
	/// For a plain piece it is the midpoint, e.g. 22 to 44 gives 33.
	/// </summary>
	public static int chipToTake(int chip, int pos, string[,] currentState) {
		int getChipPosition = 0;
		if (isDama (chip, currentState)) {
			string chipValue = currentState[chip / 10, chip % 10];

			int addedNumber = (pos - chip) / Mathf.Abs (pos / 10 - chip / 10);

			int newPosition = chip;

			while (newPosition != pos) {
				newPosition += addedNumber;
				string chipAtNewPosition = currentState [newPosition / 10, newPosition % 10];
				if (chipAtNewPosition != string.Empty && chipAtNewPosition != "+") {
					if (chipAtNewPosition != chipValue && chipAtNewPosition != chipValue.ToLower ()) {
						getChipPosition = newPosition;
					}
				}
			}
		} else {
			getChipPosition = (pos - chip) / 2 + chip;
		}
		return getChipPosition;
	}
}
