// Stand-in for the Unity engine, which hosts this game and is not rebuilt here: the player's
// platform (settings file, input, window, log) and its sound, which has no device here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// Kept in a plain file of "key<TAB>value" lines, so that settings survive a restart.
	public static class PlayerPrefs
	{
		static string itsPath = "PlayerPrefs.txt";
		static Dictionary<string, int> itsValues;

		// The settings file; the host may point it elsewhere.
		public static string path
		{
			get => itsPath;
			set {
				itsPath = value;
				itsValues = null;
			}
		}

		static Dictionary<string, int> Values()
		{
			if ( itsValues == null ) {
				itsValues = new Dictionary<string, int>();
				if ( File.Exists( itsPath ) ) {
					foreach ( string theLine in File.ReadAllLines( itsPath ) ) {
						string[] thePart = theLine.Split( '\t' );
						itsValues[thePart[0]] = int.Parse( thePart[1] );
					}
				}
			}
			return itsValues;
		}

		public static int GetInt( string key, int defaultValue )
		{
			return Values().TryGetValue( key, out int theValue ) ? theValue : defaultValue;
		}

		public static void SetInt( string key, int value )
		{
			Values()[key] = value;
			var theLines = new List<string>();
			foreach ( var thePair in itsValues ) {
				theLines.Add( thePair.Key + "\t" + thePair.Value );
			}
			File.WriteAllLines( itsPath, theLines );
		}
	}


	public static class Input
	{
		// The left button, which the host holds down and lets go.
		public static bool mouseButton0 { get; set; }

		public static bool GetMouseButton( int button )
		{
			return button == 0 && mouseButton0;
		}
	}


	public static class Application
	{
		// The game runs as a built player, not in the editor.
		public static bool isEditor => false;

		public static void Quit()
		{
			Host.hasQuit = true;
		}
	}


	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		internal static void SetSize( int theWidth, int theHeight )
		{
			width = theWidth;
			height = theHeight;
		}

		public static void SetResolution( int width, int height, bool fullscreen )
		{
			SetSize( width, height );
			Console.WriteLine( "screen " + width + "x" + height );
		}
	}


	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}


	public class AudioClip : Object
	{
		public AudioClip( string theName )
		{
			name = theName;
		}
	}


	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}


	// There is no sound device: each clip started or stopped writes one line, so a run shows what
	// would be heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play()
		{
			Console.WriteLine( "sound play " + clip.name + " (loop)" );
		}

		public void Stop()
		{
			Console.WriteLine( "sound stop " + clip.name );
		}

		public void PlayOneShot( AudioClip clip, float volumeScale )
		{
			Console.WriteLine( "sound play " + clip.name );
		}
	}
}
