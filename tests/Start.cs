/*
 * Runs the game's text command loop inside the test process. Play wipes prefs and static flags,
 * then runs Program.Main reading the script from standard input. Then feeds more commands to
 * Program.Run against the state Play left, and both capture Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays typed commands through the start, in this process, and returns what it printed.</summary>
static class Start
{
	public const string ToLevels = "press Facebook; press Play; press Play; ";
	public const string BuyBeast = "press Facebook; press Shop; press Buy#3; press Buy#3; press Buy#1; press CloseShop; press Play; press LabBeast; press BuyMonster; ";
	public static readonly string Attack = string.Concat(Enumerable.Repeat("click 338 360; wait 0.3; ", 10));

	public static string Play(string commands, params string[] args)
	{
		PlayerPrefs.DeleteAll();
		MainMenu.toLab = false;
		Application.quit = false;
		// Each "; " separator becomes a newline, so every command is one input line.
		Console.SetIn(new StringReader(commands.Replace("; ", "\n")));
		return Output(() => Program.Main(args));
	}

	public static string Then(string commands)
	{
		return Output(() => { foreach (var c in commands.Split("; ")) Program.Run(c); });
	}

	static string Output(Action play)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		play();
		return output.ToString();
	}

	public static string Tap(Component c)
	{
		var p = Camera.main.WorldToScreenPoint(c.transform.position);
		return $"click {p.x} {p.y}";
	}
}
