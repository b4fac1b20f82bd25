/*
 * Checks Bluetooth multiplayer: hosting and picking a mode, joining a second copy of the program
 * run as a separate process, passing moves between them, and going back when a prompt is declined.
 * Each check starts with Bluetooth off at the multiplayer menu, and `Dispose` stops the plugin and
 * the network so the next check starts fresh.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using IxdaRen.AndroidBluetoothMultiplayer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MultiplayerTests : IDisposable 
{
	public MultiplayerTests ()
	{
		AndroidBluetoothMultiplayer.isBluetoothEnabled = false;
		Game.load ("MainMenuScene");
		Program.command ("MultiClick");
	}

	public void Dispose ()
	{
		// Prompts are accepted again, so a declining check does not carry over.
		AndroidBluetoothMultiplayer.declinePrompts = false;
		AndroidBluetoothMultiplayer.Stop ();
		Network.Disconnect ();
	}

	static string text (string name)
	{
		return Object.FindObjectsOfType (typeof (tk2dTextMesh)).Cast<tk2dTextMesh> ().First (t => t.name == name).shownText;
	}

	/// <summary>
	/// Runs frames every 20 ms until the condition holds or 20 seconds pass, then asserts it, so a
	/// timeout fails the check.
	/// </summary>
	static void until (Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew ();
		while (!done () && clock.Elapsed.TotalSeconds < 20) {
			Application.RunFrame ();
			Thread.Sleep (20);
		}
		Assert.True (done ());
	}

	[Fact]
	public void theHostListensAndPicksTheMode ()
	{
		Program.command ("hostPressed");
		// Hosting turns Bluetooth on and sets server mode.
		Assert.True (AndroidBluetoothMultiplayer.GetIsBluetoothEnabled ());
		Assert.Equal (BluetoothMultiplayerMode.Server, AndroidBluetoothMultiplayer.GetCurrentMode ());
		Assert.True (Network.isServer);
		Assert.Equal (new[] { "MultiplayerMenu", "gameMode" }, Game.active ());
		Assert.Equal ("1 Player", PassingValues.MyNaming);
		Program.command ("multiIntegerClick");
		Assert.Equal ("integer", PassingValues.GameMode);
		Assert.Equal (new[] { "MultiplayerMenu", "room", "hostPlayer", "challenger", "loading", "mode" }, Game.active ());
		Assert.Equal ("Game mode: Integer", text ("mode"));
	}

	[Fact]
	public void theJoiningSideReachesTheHostsBoardAndMovesGoAcross ()
	{
		// The host is another copy of the game started from the output folder, driven by lines on
		// its standard input and read from its standard output.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "Example.dll");
		start.WorkingDirectory = AppContext.BaseDirectory;
		start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
		using (Process host = Process.Start (start)) {
			StringBuilder shown = new StringBuilder ();
			host.OutputDataReceived += (sender, line) => { lock (shown) shown.AppendLine (line.Data); };
			// Error output is read and dropped so its pipe does not fill and stall the host.
			host.ErrorDataReceived += (sender, line) => { };
			host.BeginOutputReadLine ();
			host.BeginErrorReadLine ();
			Func<string, bool> hostShows = s => { lock (shown) return shown.ToString ().Contains (s); };
			try {
				// Three commands in one write, split by the newlines.
				host.StandardInput.WriteLine ("MultiClick\nhostPressed\nmultiWholeClick");
				until (() => hostShows ("Game mode: Whole Number"));
				Program.command ("joinPressed");
				until (() => Game.active ().Contains ("GameBoard"));
				Assert.Equal ("wholenumber", PassingValues.GameMode);
				Assert.Equal ("2 Player", PassingValues.MyNaming);
				host.StandardInput.WriteLine ("show");
				// Both sides must agree on who starts before any move.
				until (() => hostShows ("turn: " + PassingValues.startingTurn));

				GameBoard board = Game.find<GameBoard> ();
				// If the host starts, the joiner's move is refused and the host's move must show
				// up on this board; otherwise the joiner's move on a player chip is refused, its
				// own move is made, and the host's printout must show it.
				if (PassingValues.startingTurn == "1 Player") {
					board.playerMove (50, 41);
					Assert.Equal ("c", GameBoard.chipPositions [5, 0]);
					host.StandardInput.WriteLine ("move 21 32");
					until (() => GameBoard.chipPositions [3, 2] == "p");
				} else {
					board.playerMove (21, 32);
					Assert.Equal ("p", GameBoard.chipPositions [2, 1]);
					board.playerMove (50, 41);
					host.StandardInput.WriteLine ("show");
					until (() => hostShows ("\n4  .       c:0 "));
				}

				// Closing the host's input ends it, and the joining side must then fall back to
				// the main menu.
				host.StandardInput.Close ();
				until (() => Application.loadedLevelName == "MainMenuScene");
			} finally {
				// A host still running after a failure is killed so it does not outlive the check.
				if (!host.HasExited)
					host.Kill ();
			}
		}
	}

	[Fact]
	public void aDeclinedPromptBringsTheMainMenuBack ()
	{
		// With every prompt declined, both hosting and joining return to the main menu.
		AndroidBluetoothMultiplayer.declinePrompts = true;
		Program.command ("hostPressed");
		Assert.Equal ("MainMenuScene", Application.loadedLevelName);
		Program.command ("MultiClick");
		Program.command ("joinPressed");
		Assert.Equal ("MainMenuScene", Application.loadedLevelName);
	}
}
