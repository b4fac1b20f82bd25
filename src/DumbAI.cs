/*
 * Chooses the computer's next move by a one-move greedy scan of the live state in GameBoard, with
 * no look-ahead. When GameBoard.anotherMovesList has entries, only those capture moves are scored;
 * otherwise every plain "c" and dama "C" piece is scanned for steps and captures. Steps are scored
 * from boardValues, and captures by computeOperation on the two pieces' values with the landing
 * tile's operator, all against one running maximum. The winner comes back as an int[4] of from
 * square, to square, capture flag and an offset from the landing square to the captured piece,
 * with squares encoded as row*10+column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DumbAI {
	/// <summary>
	/// Weights of empty target squares, indexed [row, column], used for plain steps and, minus a
	/// random amount, for dama slides; -1 marks squares whose row plus column is even. A few
	/// entries differ from Computer.boardValues, e.g. [1,4] is 9 here and 14 there.
	/// </summary>
	public static int[,] boardValues = new int[,] {
		{-1, 17, -1, 7, -1, 4, -1, 20},
		{5, -1, 11, -1, 9, -1, 3, -1},
		{-1, 3, -1, 12, -1, 9, -1, 5},
		{11, -1, 1, -1, 0, -1, 11, -1},
		{-1, 11, -1, 0, -1, 1, -1, 11},
		{5, -1, 9, -1, 12, -1, 3, -1},
		{-1, 3, -1, 9, -1, 11, -1, 5},
		{20, -1, 4, -1, 7, -1, 17, -1}
	};

	/// <summary>
	/// The result is {from, to, flag, offset}, where flag 1 means a capture and to + offset is the
	/// captured piece's square. Only a strictly higher score replaces the best, so ties keep the
	/// first move found, and if nothing is found all four entries stay 0. A step does not reset
	/// entry 3, so it can still hold an earlier capture's offset while the flag is 0.
	/// </summary>
	public static int[] computerMove() {
		int[] finalMove = new int[4];
		string[,] chipPositions = GameBoard.chipPositions;
		// Starts at -10000, so the first candidate scoring above that becomes the best.
		float currentHighestBoardValue = -10000f;
		if (GameBoard.anotherMovesList.Count > 0) {
			// Each entry is {from, landing, offset}, and the captured piece sits at landing +
			// offset; e.g. {53, 31, 11} takes the piece on 42.
			foreach (int[] move in GameBoard.anotherMovesList) {
				Debug.Log ("move[0] : " + move [0]);
				double chipValue = GameBoard.chips [move[0] / 10, move[0] % 10].GetComponent<Chip> ().getChipValue ();
				double addedToChip = GameBoard.chips [(move [1] + move [2]) / 10, (move[1] + move[2]) % 10].GetComponent<Chip> ().getChipValue ();
				string op = GameBoard.tiles [move [1] / 10, move [1] % 10].GetComponent<Tile> ().getOperation ();
				// The landing tile supplies the operator that combines the moving piece's value
				// with the captured piece's value.
				float boardV = computeOperation (chipValue, addedToChip, op);
				Debug.Log ("boardV: " + boardV);
				if (boardV > currentHighestBoardValue) {
					currentHighestBoardValue = boardV;
					finalMove [0] = move [0];
					finalMove [1] = move [1];
					finalMove [2] = 1; //chip need to get taken.
					finalMove [3] = move [2]; //Chip to get taken.
					Debug.Log ("compMove[0]: " + finalMove [0] + " compMove[1]: " + finalMove [1] + " compMove[3]: " + finalMove [3]);
				}
			}
		}
		else {
			// With no listed moves, each square is scanned for the computer's pieces; player
			// pieces are skipped.
			for (int i = 0; i < chipPositions.GetLength (0); i++) {
				for (int j = 0; j < chipPositions.GetLength (1); j++) {
					//Get all the Regular chips only.
					if (chipPositions [i, j] == "c") {
						int cPosition = i * 10 + j;
						//Just move the chips forward if not going off the board and find the highest value spots.
						if ((cPosition - 9) / 10 <= 7 && (cPosition - 9) % 10 <= 7 && (cPosition - 9) / 10 >= 0 && (cPosition - 9) %10 >= 0) {
							if (chipPositions [(cPosition - 9) / 10, (cPosition - 9) % 10] == "+") {
								// A plain step is worth only the weight of the square it lands on;
								// the piece's own value plays no part.
								float boardV = boardValues [(cPosition - 9) / 10, (cPosition - 9) % 10];
								if (boardV > currentHighestBoardValue) {
									currentHighestBoardValue = boardV;
									finalMove [0] = cPosition;
									finalMove [1] = cPosition - 9;
									finalMove [2] = 0; //chip does not need to get taken.
								}
							}
							//Decide if taking the chip
							if (chipPositions [(cPosition - 9) / 10, (cPosition - 9) % 10] == "p") {
								if ((cPosition - 18) / 10 <= 7 && (cPosition - 18) % 10 <= 7 && (cPosition - 18) / 10 >= 0 && (cPosition - 18) %10 >= 0) {
									if (chipPositions [(cPosition - 18) / 10, (cPosition - 18) % 10] == "+") {
										//compute the value of moving and taking the chip ahead.
										double chipValue = GameBoard.chips [cPosition / 10, cPosition % 10].GetComponent<Chip> ().getChipValue ();
										double addedToChip = GameBoard.chips [(cPosition - 9) / 10, (cPosition - 9) % 10].GetComponent<Chip> ().getChipValue ();
										string op = GameBoard.tiles [(cPosition - 18) / 10, (cPosition - 18) % 10].GetComponent<Tile> ().getOperation ();
										float boardV = computeOperation (chipValue, addedToChip, op);
										if (boardV > currentHighestBoardValue) {
											currentHighestBoardValue = boardV;
											finalMove [0] = cPosition;
											finalMove [1] = cPosition - 18;
											finalMove [2] = 1; //chip need to get taken.
											// The offset leads from the landing back to the
											// captured piece: cPosition-18 plus 9 is cPosition-9.
											finalMove [3] = 9;
										}
									}
								}
							}
						}
						// Captures toward higher rows are scored the same way, but a plain chip is
						// never offered a plain step in this direction.
						if ((cPosition + 9) / 10 <= 7 && (cPosition + 9) % 10 <= 7 && (cPosition + 9) / 10 >= 0 && (cPosition + 9) %10 >= 0) {
							if (chipPositions [(cPosition + 9) / 10, (cPosition + 9) % 10] == "p") {
								if ((cPosition + 18) / 10 <= 7 && (cPosition + 18) % 10 <= 7 && (cPosition + 18) / 10 >= 0 && (cPosition + 18) %10 >= 0) {
									if (chipPositions [(cPosition + 18) / 10, (cPosition + 18) % 10] == "+") {
										//compute the value of moving and taking the chip ahead.
										double chipValue = GameBoard.chips [cPosition / 10, cPosition % 10].GetComponent<Chip> ().getChipValue ();
										double addedToChip = GameBoard.chips [(cPosition + 9) / 10, (cPosition + 9) % 10].GetComponent<Chip> ().getChipValue ();
										string op = GameBoard.tiles [(cPosition + 18) / 10, (cPosition + 18) % 10].GetComponent<Tile> ().getOperation ();
										float boardV = computeOperation (chipValue, addedToChip, op);
										if (boardV > currentHighestBoardValue) {
											currentHighestBoardValue = boardV;
											finalMove [0] = cPosition;
											finalMove [1] = cPosition + 18;
											finalMove [2] = 1; //chip need to get taken.
											finalMove [3] = -9;
										}
									}
								}
							}
						}

						if ((cPosition - 11) / 10 <= 7 && (cPosition - 11) % 10 <= 7 && (cPosition - 11) / 10 >= 0 && (cPosition - 11) %10 >= 0) {
							if (chipPositions [(cPosition - 11) / 10, (cPosition - 11) % 10] == "+") {
								float boardV = boardValues [(cPosition - 11) / 10, (cPosition - 11) % 10];
								if (boardV > currentHighestBoardValue) {
									currentHighestBoardValue = boardV;
									finalMove [0] = cPosition;
									finalMove [1] = cPosition - 11;
									finalMove [2] = 0; //chip does not need to get taken.
								}
							}
							//Decide if taking the chip
							if(chipPositions [(cPosition - 11) / 10, (cPosition - 11) % 10] == "p") {
								if ((cPosition - 22) / 10 <= 7 && (cPosition - 22) % 10 <= 7 && (cPosition - 22) / 10 >= 0 && (cPosition - 22) %10 >= 0) {
									if (chipPositions [(cPosition - 22) / 10, (cPosition - 22) % 10] == "+") {
										//compute the value of moving and taking the chip ahead.
										double chipValue = GameBoard.chips [cPosition / 10, cPosition % 10].GetComponent<Chip> ().getChipValue ();
										double addedToChip = GameBoard.chips [(cPosition - 11) / 10, (cPosition - 11) % 10].GetComponent<Chip> ().getChipValue ();
										string op = GameBoard.tiles [(cPosition - 22) / 10, (cPosition - 22) % 10].GetComponent<Tile> ().getOperation ();
										float boardV = computeOperation (chipValue, addedToChip, op);
										if (boardV > currentHighestBoardValue) {
											currentHighestBoardValue = boardV;
											finalMove [0] = cPosition;
											finalMove [1] = cPosition - 22;
											finalMove [2] = 1; //chip need to get taken.
											// cPosition-22 plus 11 is cPosition-11, the square
											// jumped over.
											finalMove [3] = 11;
										}
									}
								}
							}
						}
						if ((cPosition + 11) / 10 <= 7 && (cPosition + 11) % 10 <= 7 && (cPosition + 11) / 10 >= 0 && (cPosition + 11) %10 >= 0) {
							if (chipPositions [(cPosition + 11) / 10, (cPosition + 11) % 10] == "p") {
								if ((cPosition + 22) / 10 <= 7 && (cPosition + 22) % 10 <= 7 && (cPosition + 22) / 10 >= 0 && (cPosition + 22) %10 >= 0) {
									if (chipPositions [(cPosition + 22) / 10, (cPosition + 22) % 10] == "+") {
										//compute the value of moving and taking the chip ahead.
										double chipValue = GameBoard.chips [cPosition / 10, cPosition % 10].GetComponent<Chip> ().getChipValue ();
										double addedToChip = GameBoard.chips [(cPosition + 11) / 10, (cPosition + 11) % 10].GetComponent<Chip> ().getChipValue ();
										string op = GameBoard.tiles [(cPosition + 22) / 10, (cPosition + 22) % 10].GetComponent<Tile> ().getOperation ();
										float boardV = computeOperation (chipValue, addedToChip, op);
										if (boardV > currentHighestBoardValue) {
											currentHighestBoardValue = boardV;
											finalMove [0] = cPosition;
											finalMove [1] = cPosition + 22;
											finalMove [2] = 1; //chip need to get taken.
											finalMove [3] = -11;
										}
									}
								}
							}
						}
					}
					// A dama scans its four diagonals in the order +9, -9, +11, -11, stepping one
					// square at a time from its own square until it leaves the board or meets a
					// piece.
					if (chipPositions [i, j] == "C") {
						int cPosition = i * 10 + j;
						int temp = cPosition;
						int multiplier = 1; // Check to the left and right for all blocks and place best moves
						int direction = 9;
						while (multiplier <= 4) {
							//Goes backwards with cPosition
							temp += direction;
							while (isInBound (temp)) {
								if (isInBound(temp)) {
									// On meeting a player piece, every empty square straight
									// behind it is a possible landing, up to the first non-empty
									// square or the board edge.
									if (chipPositions [temp / 10, temp % 10] == "p" || chipPositions [temp / 10, temp % 10] == "P") { // Enemy found on left diag
										int newTilePos = temp;
										newTilePos += direction; //Got another try to go forward to the block if possible
										int newTilePosMult = 1;
										while (isInBound(newTilePos)) {
											Debug.Log ("chipPosition Contains: " + chipPositions [newTilePos / 10, newTilePos % 10]);
											Debug.Log ("newTilePos: " + newTilePos + " multiplier: " + direction);
											if (chipPositions [newTilePos / 10, newTilePos % 10] == "+") {
												//Take the enemy.
												double chipValue = GameBoard.chips [cPosition / 10, cPosition % 10].GetComponent<Chip> ().getChipValue ();
												double takeValue = GameBoard.chips [temp / 10, temp % 10].GetComponent<Chip> ().getChipValue ();
												string op = GameBoard.tiles [newTilePos / 10, newTilePos % 10].GetComponent<Tile> ().getOperation ();
												float boardV = computeOperation (chipValue, takeValue, op);
												// Taking a "P" counts four times the computed value
												// and taking a "p" twice, so a dama's captures are
												// weighted against the same running maximum as plain
												// moves.
												if (chipPositions [temp / 10, temp % 10] == "P") {
													boardV *= 4;
												} else {
													boardV *= 2;
												}
												if (boardV > currentHighestBoardValue) {
													currentHighestBoardValue = boardV;
													finalMove [0] = cPosition;
													finalMove [1] = newTilePos;
													finalMove [2] = 1;
													// The offset leads from the landing back to the
													// enemy: with direction 9, the first landing past
													// temp gives -9 and the second -18.
													finalMove [3] = direction * newTilePosMult * -1;
												}
											} else { // No enemy chips want to recfind other blocks
												break;
											}
											newTilePosMult += 1;
											newTilePos = newTilePos + direction; // find more blocks?
										}
									} else if (chipPositions [temp / 10, temp % 10] == "+") { // Free spot assign boardV
										float boardV = boardValues [temp / 10, temp % 10];
										// With int bounds, Random.Range excludes the upper one, so
										// 4 to 11 is subtracted. A dama slide therefore always
										// scores below a plain step to the same square, and equal
										// options can rank differently from one call to the next.
										boardV -= UnityEngine.Random.Range (4, 12);
										if (boardV > currentHighestBoardValue) {
											currentHighestBoardValue = boardV;
											finalMove [0] = cPosition;
											finalMove [1] = temp;
											finalMove [2] = 0; //chip does not need to get taken.
										}
									}
								}
								// The scan of a diagonal stops at the first chip it meets.
								if (chipPositions [temp / 10, temp % 10] != "+") {
									break;
								}
								temp += direction;
							}
							// After each diagonal the walk restarts from the dama's square with
							// the next direction, and the outer loop ends when multiplier reaches
							// 5.
							multiplier++;
							temp = cPosition;
							if (multiplier == 2) {
								direction = -9;
							} else if (multiplier == 3) {
								direction = 11;
							} else if (multiplier == 4) {
								direction = -11;
							}
						}
					}
				}
			}
		}
		return finalMove;
	}

	/// <summary>
	/// True when both digits of an encoded square lie in 0..7. C# keeps the sign on / and %, so -4
	/// has row 0 and column -4 and fails, as does 68 with column 8.
	/// </summary>
	public static bool isInBound(int mPosition) {
		bool found = false;
		if (mPosition / 10 <= 7 && mPosition % 10 <= 7 && mPosition / 10 >= 0 && mPosition % 10 >= 0) {
			found = true;
		}
		return found;
	}

	/// <summary>
	/// Combines two piece values by the tile's operator: "x" multiplies, "+" adds, "-" subtracts
	/// the second from the first and "/" divides. A zero divisor or any other operator gives 0.
	/// E.g. 6 and 3 give 18, 9, 3 and 2 in that order.
	/// </summary>
	public static float computeOperation(double first, double second, string operation) {
		float result = 0;
		if (operation == "x") {
			result = (float) (first * second);
		} else if (operation == "+") {
			result = (float) (first + second);
		} else if (operation == "-") {
			result = (float) (first - second);
		} else if (operation == "/") {
			if (second != 0) {
				result = (float) (first / second);
			} else {
				result = 0;
			}
		}
		return result;
	}
}
