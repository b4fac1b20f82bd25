/*
 * Keeps match settings in static fields so they outlast scene loads: game mode, temporary mode,
 * player names, first turn, a room-started flag and a debug flag. Each property is a plain get and
 * set over its field, with no checks.
 */
using UnityEngine;

public class PassingValues{
	/// <summary>
	/// Strings start empty, and Room treats an empty GameMode as no mode chosen yet.
	/// </summary>
	private static string singlePlayMode = string.Empty; 
	private static string tempPlayMode = string.Empty;
	private static string myName = string.Empty;
	private static string opponentName = string.Empty;
	private static string firstTurn = string.Empty;
	private static bool startRoom = false;
	private static bool debugMode = false;

	public static bool isDebugMode
	{
		get 
		{
			return debugMode;
		}
		
		set 
		{
			debugMode = value;
		}
	}
	
	public static string startingTurn
	{
		get 
		{
			return firstTurn;
		}
		
		set 
		{
			firstTurn = value;
		}
	}

	public static string MyNaming
	{
		get 
		{
			return myName;
		}
		
		set 
		{
			myName = value;

		}
	}
	
	public static string OpponentNaming
	{
		get 
		{
			return opponentName;
		}
		
		set 
		{
			opponentName = value;
		}
	}

	public static bool RoomStart
	{
		get 
		{
			return startRoom;
		}
		
		set 
		{
			startRoom = value;
		}
	}
	
	public static string GameMode
	{
		get 
		{
			return singlePlayMode;
		}
		
		set 
		{
			singlePlayMode = value;
		}
	}
	
	/// <summary>
	/// chipValue reads TempMode only while isDebugMode is true.
	/// </summary>
	public static string TempMode
	{
		get 
		{
			return tempPlayMode;
		}
		
		set 
		{
			tempPlayMode = value;
			
		}
	}
}
