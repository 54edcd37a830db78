using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the Player does (Boot, then Main) on wiped prefs, and runs Player
/// commands, failing on any error they log.
/// </summary>
public abstract class GameTest
{
	StringWriter log = new StringWriter ();

	protected GameTest (string culture = "en-US")
	{
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo (culture);
		Console.SetOut (log);
		DOTween.KillAll ();
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		BeforeStart ();
		Run ("load Boot", "wait 0.1");
	}

	protected virtual void BeforeStart ()
	{
	}

	protected string Log { get { return log.ToString (); } }

	protected void ClearLog ()
	{
		log.GetStringBuilder ().Clear ();
	}

	protected void Run (params string[] commands)
	{
		foreach (string c in commands) {
			Commands.Run (c);
			Assert.DoesNotContain ("error:", Log);
		}
	}

	protected void Tap (int n)
	{
		for (int i = 0; i < n; i++)
			Run ("tile", "wait 0.25");
	}

	protected static pt1_Game Game { get { return pt1_Game.instance; } }

	protected static GameObject Obj (string name)
	{
		return EngineHost.SceneObjects ().First (g => g.name == name);
	}
}
