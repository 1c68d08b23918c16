using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Starts the example, which plays Unity's part, and types the commands into it.
static class Player
{
	// A new, empty settings file, as on a first start.
	public static void FirstStart()
	{
		PlayerPrefs.path = Path.GetTempFileName();
	}

	// Builds the example's scene and runs the commands, one a line; returns what it printed.
	public static string Play( params string[] theCommands )
	{
		Scene.Build();
		TextWriter theConsole = Console.Out;
		var theOutput = new StringWriter();
		Console.SetOut( theOutput );
		try {
			Program.Run( new StringReader( string.Join( "\n", theCommands ) ) );
		}
		finally {
			Console.SetOut( theConsole );
		}
		return theOutput.ToString();
	}

	// The last line that `look` printed for the object at the path.
	public static string Line( string theOutput, string thePath )
	{
		return theOutput.Split( '\n' ).LastOrDefault( theLine => theLine.StartsWith( thePath + "  " ) );
	}
}
