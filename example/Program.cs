/*
 * Main builds the scene and then hands the standard input to Run. Run turns each command into host
 * calls: a click on an object, a new slider value, idle frames, or a printout of the tree.
 * FindActive and Look find objects by name paths joined with slashes from the root, and EndsWith
 * matches the end of such a path one whole name at a time. Every command except a blank line lets
 * at least one frame run, so what a command started can take effect before the next line is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds the scene, then runs frames of 1/60 s and takes one command a line
/// (click PATH, drag PATH VALUE, wait SECONDS, look [PATH]) until the input ends or the game quits.
/// </summary>
public static class Program
{
	const float itsFrameTime = 1f / 60f;

	public static void Main()
	{
		Scene.Build();
		Run( Console.In );
	}


	public static void Run( TextReader theInput )
	{
		string theLine;
		while ( !Host.hasQuit && ( theLine = theInput.ReadLine() ) != null ) {
			// The split makes at most two parts, so a path with spaces stays whole: "drag
			// AudioVolumeSlider 500" gives "drag" and "AudioVolumeSlider 500".
			string[] theWords = theLine.Trim().Split( ' ', 2 );
			string theArgument = ( theWords.Length < 2 ) ? null : theWords[1];
			switch ( theWords[0] ) {
			case "click":
				GameObject theTarget = FindActive( theArgument );
				if ( theTarget ) {
					Host.Click( theTarget, PointerEventData.InputButton.Left );
				}
				// The frame runs even when no object was found.
				Host.Step( itsFrameTime );
				break;
			case "drag":
				// The split is at the last space, so the path itself may hold spaces: in "Fill
				// Area 3" the path is "Fill Area" and the value is "3".
				int theSplit = theArgument.LastIndexOf( ' ' );
				Slider theSlider = FindActive( theArgument.Substring( 0, theSplit ) )?.GetComponent<Slider>();
				// Button 0 is held only while the value is set, so listeners that run on the
				// change see it down, as they would during a real drag.
				Input.mouseButton0 = true;
				if ( theSlider && theSlider.interactable ) {
					theSlider.value = float.Parse( theArgument.Substring( theSplit + 1 ), CultureInfo.InvariantCulture );
				}
				Input.mouseButton0 = false;
				Host.Step( itsFrameTime );
				break;
			case "wait":
				// The time becomes a whole number of frames: 0.5 / (1/60) gives 30 frames, 0.01
				// gives 0.6 and so 1 frame, and 0.005 gives 0.3 and so none.
				int theFrames = (int)Math.Round( double.Parse( theArgument, CultureInfo.InvariantCulture ) / itsFrameTime );
				for ( int i = 0; i < theFrames && !Host.hasQuit; i++ ) {
					Host.Step( itsFrameTime );
				}
				break;
			case "look":
				foreach ( GameObject theObject in Host.objects ) {
					// The walk starts only at roots, and Look goes down from each of them.
					if ( theObject.transform.parent == null ) {
						Look( theObject, "", theArgument );
					}
				}
				Host.Step( itsFrameTime );
				break;
			// A blank line runs no frame.
			case "":
				break;
			default:
				Console.WriteLine( "unknown command: " + theLine );
				break;
			}
		}
		if ( Host.hasQuit ) {
			Console.WriteLine( "quit" );
		}
	}


	static string PathOf( GameObject theObject )
	{
		Transform theParent = theObject.transform.parent;
		// A button on the menu gives, for example, "Canvas/MenuPanel/StartButton".
		return ( theParent == null ) ? theObject.name : PathOf( theParent.gameObject ) + "/" + theObject.name;
	}


	static bool EndsWith( string thePath, string theEnd )
	{
		// The match is on whole names only: "StartButton" matches "Canvas/MenuPanel/StartButton",
		// but "Button" does not, because "/Button" is not its end.
		return thePath == theEnd || thePath.EndsWith( "/" + theEnd, StringComparison.Ordinal );
	}


	// The first active object whose path ends with the given one.
	static GameObject FindActive( string thePath )
	{
		// Objects are tried in the order they were made, so a short path picks the first active
		// match.
		foreach ( GameObject theObject in Host.objects ) {
			if ( theObject.activeInHierarchy && EndsWith( PathOf( theObject ), thePath ) ) {
				return theObject;
			}
		}
		Console.WriteLine( "no active object: " + thePath );
		return null;
	}


	// Prints the active objects, or those under the path: where each stands and what it shows.
	static void Look( GameObject theObject, string theParentPath, string theUnder )
	{
		// Only activeSelf needs checking here, because the walk reaches a child only through
		// parents that were active.
		if ( !theObject.activeSelf ) {
			return;
		}
		string thePath = ( theParentPath == "" ) ? theObject.name : theParentPath + "/" + theObject.name;
		// Once an object matches, its children are passed null, so the whole subtree is printed;
		// until then the path is still searched for lower down.
		bool isShown = theUnder == null || EndsWith( thePath, theUnder );
		if ( isShown ) {
			var theLine = new List<string> { thePath, "at " + Format( theObject.transform.localPosition ) };
			var theRenderer = theObject.GetComponent<SpriteRenderer>();
			if ( theRenderer ) {
				theLine.Add( theRenderer.enabled ? Format( theRenderer.sprite, theRenderer.color ) : "hidden" );
			}
			var theImage = theObject.GetComponent<Image>();
			if ( theImage ) {
				theLine.Add( theImage.enabled ? Format( theImage.sprite, theImage.color ) : "hidden" );
			}
			var theText = theObject.GetComponent<Text>();
			if ( theText ) {
				theLine.Add( "text \"" + theText.text.Trim().Replace( "\n", "\\n" ) + "\"" );
			}
			var theSelectable = theObject.GetComponent<Selectable>();
			if ( theSelectable ) {
				theLine.Add( "interactable " + theSelectable.interactable );
			}
			if ( theObject.GetComponent<Toggle>() is Toggle theToggle ) {
				theLine.Add( "isOn " + theToggle.isOn );
			}
			if ( theObject.GetComponent<Slider>() is Slider theSlider ) {
				theLine.Add( "value " + theSlider.value.ToString( CultureInfo.InvariantCulture ) );
			}
			Console.WriteLine( string.Join( "  ", theLine ) );
		}
		for ( int i = 0; i < theObject.transform.childCount; i++ ) {
			Look( theObject.transform.GetChild( i ).gameObject, thePath, isShown ? null : theUnder );
		}
	}


	static string Format( Vector3 theVector )
	{
		// Only x and y are printed, and "0.##" drops trailing zeros: (11, 1, 0) prints as "(11,
		// 1)".
		return string.Format( CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", theVector.x, theVector.y );
	}


	static string Format( Sprite theSprite, Color theColor )
	{
		string theRect = "none";
		if ( theSprite ) {
			Rect r = theSprite.rect;
			theRect = string.Format( CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", r.x, r.y, r.width, r.height );
		}
		// A missing sprite prints as "none", while the colour is always printed.
		return string.Format( CultureInfo.InvariantCulture, "sprite {0} colour ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})", theRect, theColor.r, theColor.g, theColor.b, theColor.a );
	}
}
