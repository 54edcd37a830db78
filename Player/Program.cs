using System;
using UnityEngine;

// The start: the host's part of Unity. It opens the Boot scene, lets it load Main, then runs one
// command a line from standard input until it ends.
public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Commands.Run ("load Boot");
		Commands.Run ("wait 0.1");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (Console.IsInputRedirected)
				Console.WriteLine ("> " + line);
			Commands.Run (line);
		}
	}
}
