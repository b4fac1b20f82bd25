/*
 * Holds a two-dimensional grid of strings behind a settable property.
 */
using UnityEngine;

	public class Moves
	{
		public string[,] move { get; set; }
	}
