/*
 * Runs the game through Player.Play, one scripted run of commands per test, and checks what it
 * printed: object lines from `look`, sound lines and the settings file. xUnit builds a new
 * instance for each test, so the constructor gives every test its own empty settings file. Within
 * one test that file survives between calls to Play, which rebuild the scene, so a second call
 * sees what the first one saved. Most runs wait 0.3 s before their first click because the first
 * test shows the menu buttons still disabled at 0.1 s and enabled by 0.25 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Player;

// One test for each job of ../shared/JOBS.md, through the example's scene and commands.
public class JobTests
{
	/// <summary>
	/// The colour strings as `look` prints them, indexed by shape: the tests expect shape n drawn
	/// in itsColour[n] once it is shown in its own colour.
	/// </summary>
	static readonly string[] itsColour = { "(0.9, 0, 0, 1)", "(0.2, 0.7, 0, 1)", "(0.25, 0.5, 1, 1)", "(0, 0.7, 0.7, 1)", "(0.8, 0, 0.8, 1)", "(0.8, 0.6, 0, 1)", "(0.7, 0.7, 0.7, 1)" };

	const string itsStart = "Canvas/MenuPanel/StartButton";
	const string itsTarget = "GameField/GameCell99";
	const string itsResult = "Canvas/TimerPanel/ResultText";

	public JobTests()
	{
		FirstStart();
	}

	// The shape shown by the cell's sprite and the colour it is drawn in.
	static (int, string) ShapeAndColour( string theLine )
	{
		Match theMatch = Regex.Match( theLine, @"sprite \((\d+), 71, 68, 68\) colour (\(.*?\))" );
		return ( ( int.Parse( theMatch.Groups[1].Value ) - 1 ) / 70, theMatch.Groups[2].Value );
	}

	static string Prefs()
	{
		return File.ReadAllText( PlayerPrefs.path );
	}

	[Fact]
	public void OpeningShowsTheMenuAndEnablesItAfterTheDelay()
	{
		// Splitting at the version field separates the two looks. theParts[1] starts with the
		// first look and takes in the click at 0.1 s, which must print no sound, while theParts[2]
		// follows the second look, taken at 0.25 s.
		string theOutput = Play( "wait 0.1", "look MenuPanel", "click GameCell00", "wait 0.15", "look MenuPanel", "click GameCell00" );
		string[] theParts = theOutput.Split( "Canvas/MenuPanel/VersionField" );
		Assert.Contains( "text \"Version 1.00\"", theParts[1] );
		Assert.Contains( "Canvas/MenuPanel/TitleImage  at (0, 0)  sprite (0, 372, 376, 140)", theParts[1] );
		Assert.Equal( 4, Regex.Matches( theParts[1], "Button .*interactable False" ).Count );
		Assert.DoesNotContain( "sound", theParts[1] );
		Assert.Equal( 4, Regex.Matches( theParts[2], "Button .*interactable True" ).Count );
		Assert.EndsWith( "sound play Lose\n", theOutput );
	}

	[Fact]
	public void PlayShufflesTheFieldScoresSevenTurnsAndReturnsToTheMenu()
	{
		var theCommands = new[] { "wait 0.3", "click StartButton", "wait 1", "look GameField" }.ToList();
		for ( int i = 0; i < 7; i++ ) {
			theCommands.AddRange( new[] { "wait 1", "look GameCell99", "click GameCell99", "look GameCell99" } );
		}
		theCommands.AddRange( new[] { "wait 3", "look TimerPanel", "look StartButton" } );
		string theOutput = Play( theCommands.ToArray() );

		// Each coordinate is a single digit, so only 100 places exist, and 100 distinct ones means
		// every place of the grid is held by a cell.
		var thePlaces = Regex.Matches( theOutput, @"GameField/GameCell\d\d  at \((\d), (\d)\)" ).Select( theMatch => theMatch.Groups[1].Value + theMatch.Groups[2].Value );
		Assert.Equal( 100, thePlaces.Distinct().Count() );
		string[] theTarget = theOutput.Split( '\n' ).Where( theLine => theLine.StartsWith( itsTarget + "  " ) ).ToArray();
		for ( int i = 0; i < 7; i++ ) {
			var ( theShape, theColour ) = ShapeAndColour( theTarget[i * 2 + 1] );
			Assert.True( theShape < 3 );
			Assert.NotEqual( itsColour[theShape], theColour );
			Assert.Equal( ( theShape, itsColour[theShape] ), ShapeAndColour( theTarget[i * 2 + 2] ) );
		}
		Assert.Equal( 7, Regex.Matches( theOutput, "sound play Hit" ).Count );
		Assert.Contains( "sound play End", theOutput );
		// The clicks came 1.6 s, then 0.4 s into their turns, which lose 2.0 a second; the points
		// are the sum times the lowest score over 700.
		Assert.Contains( "text \"直前の成績（96.8 99.2 99.2 99.2 99.2 99.2 99.2）95.7点\"", Line( theOutput, itsResult ) );
		// Line gives null when no line at all was printed for the path.
		Assert.Null( Line( theOutput, "Canvas/TimerPanel/ShortTimer1" ) );
		Assert.EndsWith( "interactable True", Line( theOutput, itsStart ) );
	}

	[Fact]
	public void AWrongCellPlaysTheLoseSoundAndChangesNothingElse()
	{
		string theOutput = Play( "wait 0.3", "click StartButton", "wait 1", "look GameField", "click GameCell00", "look GameField", "click GameCell99" );
		// Exactly one Lose sound. Everything printed before it must reappear unchanged right after
		// it, so the second look at the field matches the first.
		string[] theParts = theOutput.Split( "sound play Lose\n" );
		Assert.Equal( 2, theParts.Length );
		Assert.Equal( theParts[0], theParts[1].Substring( 0, theParts[0].Length ) );
		Assert.EndsWith( "sound play Hit\n", theOutput );
	}

	[Fact]
	public void ATimeoutGreysTheTargetAndEndsTheGameEarly()
	{
		// 51 s without a click outlasts the first turn.
		string theOutput = Play( "wait 0.3", "click StartButton", "wait 51", "look GameCell99", "wait 3", "look TimerPanel", "look StartButton" );
		Assert.Contains( "sound play Out", theOutput );
		Assert.Contains( "colour (0.2, 0.2, 0.2, 1)", Line( theOutput, itsTarget ) );
		Assert.DoesNotContain( "sound play End", theOutput );
		// The timed-out turn scores 0.0 and the six turns never reached show "-". With 0.0 as the
		// lowest score, the product and so the points are 0.0.
		Assert.Contains( "text \"直前の成績（0.0 - - - - - -）0.0点\"", Line( theOutput, itsResult ) );
		Assert.EndsWith( "interactable True", Line( theOutput, itsStart ) );
	}

	[Fact]
	public void TheSettingDialogFadesInOpensAndClosesBackToTheMenu()
	{
		string theOutput = Play( "wait 0.3", "click SettingButton", "wait 0.5", "look SettingPanel", "wait 0.5", "look SettingPanel", "click SettingContent/CloseButton", "look", "wait 1", "look SettingPanel", "look StartButton" );
		string[] theLooks = theOutput.Split( "Canvas/SettingPanel  at (0, 0)  " );
		// At 0.5 s the panel is only part-way opaque, and its look printed that single line with
		// none of the content below it.
		Assert.Matches( @"^sprite none colour \(0, 0, 0, 0\.\d+\)\n$", theLooks[1] );
		Assert.StartsWith( "sprite none colour (0, 0, 0, 1)", theLooks[2] );
		Assert.Equal( 5, Regex.Matches( theLooks[2], "interactable True" ).Count );
		Assert.StartsWith( "sprite none colour (0, 0, 0, 1)\n", theLooks[3] );
		Assert.DoesNotContain( "SettingContent", theLooks[3] );
		// A second later the panel prints as hidden, and the start button's line follows it
		// directly.
		Assert.StartsWith( "hidden\n" + itsStart, theLooks[4] );
		Assert.EndsWith( "interactable True", Line( theOutput, itsStart ) );
	}

	[Fact]
	public void AColourSwapIsSavedAppliedAndReadBack()
	{
		string theOutput = Play( "wait 0.3", "click SettingButton", "wait 1", "click Cell0/Selector", "look Cell0/Selector", "wait 0.15", "look Cell0/Selector", "look Cell4/Selector", "click Cell4/Selector", "click SettingContent/CloseButton", "look GameCell00", "look GameCell66" );
		string[] theSelector = theOutput.Split( '\n' ).Where( theLine => theLine.Contains( "/Selector  " ) ).ToArray();
		// Right after the click Cell0's selector is hidden, and 0.15 s later it shows its sprite
		// again.
		Assert.EndsWith( "hidden", theSelector[0] );
		Assert.Contains( "sprite (386, 130, 60, 60)", theSelector[1] );
		Assert.Contains( "sprite (386, 130, 60, 60)", theSelector[2] );
		// The first three colours are 7, as ColorSetTests checks. Swapping cell 0 for cell 4
		// clears 1 and adds 16, giving 22.
		Assert.Equal( "UserPrefs_CharSet\t22", Prefs().Split( '\n' )[0] );
		Assert.Equal( ( 1, itsColour[1] ), ShapeAndColour( Line( theOutput, "GameField/GameCell00" ) ) );
		Assert.Equal( ( 4, itsColour[4] ), ShapeAndColour( Line( theOutput, "GameField/GameCell66" ) ) );

		// A second run reads the saved set back, with no settings clicks before the look.
		theOutput = Play( "wait 0.3", "look GameCell66", "click SettingButton", "wait 1", "look ColorSetGroup" );
		Assert.Equal( ( 4, itsColour[4] ), ShapeAndColour( Line( theOutput, "GameField/GameCell66" ) ) );
		Assert.EndsWith( "hidden", Line( theOutput, "Canvas/SettingPanel/SettingContent/ColorSetGroup/Cell0/Selector" ) );
		Assert.Contains( "sprite", Line( theOutput, "Canvas/SettingPanel/SettingContent/ColorSetGroup/Cell4/Selector" ) );
	}

	[Fact]
	public void AVolumeDragPlaysTheTestSoundMovesTheVolumeAndIsSaved()
	{
		string theOutput = Play( "wait 0.3", "click SettingButton", "wait 1", "drag AudioVolumeSlider 300", "look AudioVolumeGroup", "wait 1" );
		Assert.Contains( "text \"30\"", Line( theOutput, "Canvas/SettingPanel/SettingContent/AudioVolumeGroup/AudioVolumeText" ) );
		// The whole output is the looped test sound, the look's lines, then its stop, so the stop
		// comes with the wait after the drag.
		Assert.Matches( @"^sound play VolumeTest \(loop\)\n(Canvas.*\n)+sound stop VolumeTest\n$", theOutput );
		// Position 300 of 1000 gives (101^0.3 − 1) / 100 ≈ 0.0299, the same curve RuleTests checks
		// at 500.
		Assert.Equal( ( MathF.Pow( 101f, 0.3f ) - 1f ) / 100f, AudioListener.volume, 5 );
		Assert.Contains( "UserPrefs_AudioVolume\t300", Prefs() );

		theOutput = Play( "wait 0.3", "click SettingButton", "wait 1", "look AudioVolumeGroup" );
		Assert.EndsWith( "value 300", Line( theOutput, "Canvas/SettingPanel/SettingContent/AudioVolumeGroup/AudioVolumeSlider" ) );
	}

	[Fact]
	public void AScreenSizeToggleSetsTheWindowSize()
	{
		string theOutput = Play( "wait 0.3", "click SettingButton", "wait 1", "click Size1280x960", "look ScreenSizeGroup" );
		// The resolution line is the last thing printed before the group's look.
		Assert.EndsWith( "screen 1280x960\n", theOutput.Split( "Canvas/SettingPanel/SettingContent/ScreenSizeGroup  " )[0] );
		Assert.Equal( 1280, Screen.width );
		Assert.EndsWith( "isOn True", Line( theOutput, "Canvas/SettingPanel/SettingContent/ScreenSizeGroup/Size1280x960" ) );
		Assert.EndsWith( "isOn False", Line( theOutput, "Canvas/SettingPanel/SettingContent/ScreenSizeGroup/Size1024x768" ) );
	}

	[Fact]
	public void HelpShowsItsFourPagesAndClosesBackToTheMenu()
	{
		// Page4Button is clicked a second time while it is disabled.
		string theOutput = Play( "wait 0.3", "click HelpButton", "wait 1", "look HelpContent", "click Page4Button", "look HelpContent", "click Page4Button", "click HelpContent/CloseButton", "wait 1", "look StartButton" );
		string[] theLooks = theOutput.Split( "Canvas/HelpPanel/HelpContent  at (0, 0)\n" );
		Assert.Contains( "text \"【遊び方】", theLooks[1] );
		Assert.Contains( "Page1Button  at (0, 0)  sprite (2, 450, 124, 60) colour (1, 1, 1, 1)  interactable False", theLooks[1] );
		Assert.Equal( 3, Regex.Matches( theLooks[1], @"Page\dButton .*interactable True" ).Count );
		Assert.Contains( "text \"【操作】", theLooks[2] );
		Assert.Contains( "Page4Button  at (0, 0)  sprite (386, 450, 124, 60) colour (1, 1, 1, 1)  interactable False", theLooks[2] );
		Assert.Contains( "Page1Button  at (0, 0)  sprite (2, 450, 124, 60) colour (1, 1, 1, 1)  interactable True", theLooks[2] );
		Assert.EndsWith( "interactable True", Line( theOutput, itsStart ) );
	}

	[Fact]
	public void QuitDisablesTheMenuAndClicksHidesTheResultAndEnds()
	{
		// 54 s covers the timed-out first turn and the end of the game. Quit is clicked before the
		// cell.
		string theOutput = Play( "wait 0.3", "click StartButton", "wait 54", "look ResultText", "click QuitButton", "click GameCell00", "wait 0.12", "look TimerPanel", "look MenuPanel", "wait 1", "look" );
		// Exactly one result line after the Out sound, from its own look. No sound follows the
		// cell click, and the menu's four buttons are disabled. The final look ends with a
		// disabled control, then quit.
		string[] theParts = theOutput.Split( "sound play Out\n" )[1].Split( itsResult );
		Assert.Equal( 2, theParts.Length );
		Assert.DoesNotContain( "sound", theParts[1] );
		Assert.DoesNotContain( "ResultText", theParts[1] );
		Assert.Equal( 4, Regex.Matches( theParts[1], "Button .*interactable False" ).Count );
		Assert.EndsWith( "interactable False\nquit\n", theOutput );
	}
}


// The rules the jobs rest on that their own tests do not pass.
public class ColorSetTests
{
	public ColorSetTests()
	{
		// A fresh settings file before each test, as in JobTests.
		FirstStart();
	}

	[Fact]
	public void ASavedSetOfOtherThanThreeColoursFallsBackToTheFirstThree()
	{
		// 0x0f sets four bits, not three, so the dialog shows cells 0 to 2 and 7 is saved in its
		// place.
		PlayerPrefs.SetInt( "UserPrefs_CharSet", 0x0f );
		string theOutput = Play( "wait 0.3", "click SettingButton", "wait 1", "look ColorSetGroup" );
		var theShown = Regex.Matches( theOutput, @"Cell(\d)/Selector  at \(0, 0\)  sprite" ).Select( theMatch => theMatch.Groups[1].Value );
		Assert.Equal( new[] { "0", "1", "2" }, theShown );
		Assert.Equal( 7, PlayerPrefs.GetInt( "UserPrefs_CharSet", 0 ) );
	}

	[Fact]
	public void ASwapLeftHalfDoneIsUndoneByClosing()
	{
		// Only Cell1 is clicked before closing, so the later click on Cell4 must not finish a swap
		// with it.
		string theOutput = Play( "wait 0.3", "click SettingButton", "wait 1", "click Cell1/Selector", "click SettingContent/CloseButton", "wait 1", "click SettingButton", "wait 1", "click Cell4/Selector", "look ColorSetGroup" );
		var theShown = Regex.Matches( theOutput, @"Cell(\d)/Selector  at \(0, 0\)  sprite" ).Select( theMatch => theMatch.Groups[1].Value );
		Assert.Equal( new[] { "0", "1", "2" }, theShown );
		Assert.Equal( 7, PlayerPrefs.GetInt( "UserPrefs_CharSet", 0 ) );
	}
}
