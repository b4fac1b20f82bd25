/*
 * Drives the main menu by its button commands and checks which objects are active, the mode that
 * is set and the How To page shown. The constructor loads MainMenuScene again for each check.
 */
using UnityEngine;
using Xunit;

public class MenuTests 
{
	public MenuTests ()
	{
		Game.load ("MainMenuScene");
	}

	[Fact]
	public void singlePlayerShowsTheModesAndBackShowsTheMenu ()
	{
		Program.command ("SingleClick");
		Assert.Equal (new[] { "MainMenu", "gameModeButton" }, Game.active ());
		Program.command ("BackClick");
		Assert.Equal (new[] { "MainMenu", "menuButton" }, Game.active ());
	}

	[Fact]
	public void aModeButtonSetsTheModeAndLoadsTheGame ()
	{
		Program.command ("SingleClick");
		Program.command ("FractionClick");
		Assert.Equal ("fraction", PassingValues.GameMode);
		Assert.Equal ("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void howToPagesGoFromOneToEightAndStopAtBothEnds ()
	{
		Program.command ("HowToClick");
		tk2dSprite tutorial = Game.find<tk2dSprite> ();
		// Going back from page 1 stays on page 1.
		Program.command ("prevClick");
		Assert.Equal ("1", tutorial.CurrentSprite.name);
		for (int page = 2; page <= 8; page++) {
			Program.command ("nextClick");
			Assert.Equal (page + "", tutorial.CurrentSprite.name);
		}
		// Going forward from page 8 stays on page 8.
		Program.command ("nextClick");
		Assert.Equal ("8", tutorial.CurrentSprite.name);
	}

	[Fact]
	public void escapeClosesHowTo ()
	{
		Program.command ("HowToClick");
		// The escape key leaves How To and shows the menu buttons again.
		Program.command ("escape");
		Assert.Equal (new[] { "MainMenu", "menuButton" }, Game.active ());
	}

	[Fact]
	public void aboutAndItsBack ()
	{
		Program.command ("AboutClick");
		Assert.Equal (new[] { "MainMenu", "aboutUs" }, Game.active ());
		Program.command ("aboutUsBack");
		Assert.Equal (new[] { "MainMenu", "menuButton" }, Game.active ());
	}
}
