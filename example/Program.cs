// The example: plays the host's part (scenes, frames, button presses), reads one command a line and prints the screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Each command maps to one button press or key press, followed by a run of fixed 0.02 s frames and
/// a print of the screen; commands that fail their own checks skip both.
/// </summary>
static class Program
{
	/// <summary>
	/// Printed once at start and again after an unknown command, so it has to match the cases of
	/// the switch below.
	/// </summary>
	const string Prikazy = "tap, mode, leaderboard, board, boards, share, games, open N, back, exit, yes, no, store, later, dismiss, esc, wait S, quit";

	static void Main()
	{
		// When the variable is set, the path stays as Host has it; otherwise the prefs file sits
		// next to the executable, so later runs share saved scores.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_PREFS_FILE")))
			Host.PrefsPath = Path.Combine(AppContext.BaseDirectory, "playerprefs.prefs");
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_SERVER_DIR")))
			Host.ServerFolder = Path.Combine(AppContext.BaseDirectory, "server");

		// Other players on the game services' leaderboards (in memory only)
		GameServicesStandIn.PutScore(Sceny.TabulkaUnlimited, "hrac-alice", "Alice", 250);
		GameServicesStandIn.PutScore(Sceny.TabulkaUnlimited, "hrac-bob", "Bob", 120);
		GameServicesStandIn.PutScore(Sceny.Tabulka30, "hrac-alice", "Alice", 142);
		GameServicesStandIn.PutScore(Sceny.Tabulka30, "hrac-carol", "Carol", 97);

		Host.Echo = false;
		Sceny.Zaregistruj();
		Host.LoadFirstScene("Init");
		// Two seconds of frames (100 steps) run before the first screen is printed.
		Krok(2f);
		Obrazovka();
		Console.WriteLine("Commands: " + Prikazy);

		string radek;
		// The loop ends when the game quits, when input runs out (ReadLine gives null), or on the
		// quit command, which returns at once.
		while (!Host.HasQuit && (radek = Prikaz()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + radek);
			// Repeated spaces are dropped, so "Open   2" becomes ["open", "2"].
			string[] c = radek.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (c.Length == 0) continue;
			// Seconds to run after a command; only wait replaces it, through TryParse.
			float cas = 0.6f;
			switch (c[0])
			{
				case "tap": Stiskni(Sceny.tap); break;
				case "mode": Stiskni(Sceny.mode); break;
				case "leaderboard": Stiskni(Sceny.leaderboard); break;
				case "board": Stiskni(Sceny.tabulkaJedna); break;
				case "boards": Stiskni(Sceny.tabulkyVsechny); break;
				case "share": Stiskni(Sceny.share); break;
				case "games": Stiskni(Sceny.games); break;
				case "open":
					SelfPromoIkonka[] ikony = Sceny.ikonky.GetComponentsInChildren<SelfPromoIkonka>(true);
					// Numbers are 1-based and count inactive icons too, so "open 1" presses the
					// first icon and 0 or too large a number only prints the range.
					if (c.Length > 1 && int.TryParse(c[1], out int n) && n >= 1 && n <= ikony.Length) Stiskni(ikony[n - 1].GetComponent<Button>());
					else Console.WriteLine("There are " + ikony.Length + " icons: open 1.." + ikony.Length);
					break;
				// Presses the leaderboard's back button while it is active in the hierarchy;
				// otherwise it presses the self-promo one.
				case "back": Stiskni(Sceny.leaderboardZpet.gameObject.activeInHierarchy ? Sceny.leaderboardZpet : Sceny.selfPromoZpet); break;
				case "exit": Stiskni(Sceny.exit); break;
				case "yes": Stiskni(Sceny.vypnutiAno); break;
				case "no": Stiskni(Sceny.vypnutiNe); break;
				case "store": Stiskni(Sceny.kampanObchod); break;
				case "later": Stiskni(Sceny.kampanPozdeji); break;
				case "dismiss": Stiskni(Sceny.kampanZpet); break;
				case "esc":
					Host.PressKey(KeyCode.Escape);
					// One frame runs with Escape held, so that frame sees the key go down before
					// it is released.
					Host.Step();
					Host.ReleaseKey(KeyCode.Escape);
					break;
				case "wait":
					// A failed parse leaves cas at 0, which the check rejects; continue then skips
					// the frames and the screen print.
					if (c.Length < 2 || !float.TryParse(c[1], NumberStyles.Float, CultureInfo.InvariantCulture, out cas) || cas <= 0) { Console.WriteLine("wait S: S seconds, e.g. wait 31"); continue; }
					break;
				case "quit": return;
				default: Console.WriteLine("Unknown command '" + c[0] + "'. Commands: " + Prikazy); continue;
			}
			Krok(cas);
			Obrazovka();
		}
		if (Host.HasQuit) Console.WriteLine("The game quit.");
	}

	static string Prikaz()
	{
		if (!Console.IsInputRedirected) Console.Write("> ");
		return Console.In.ReadLine();
	}

	static void Stiskni(Button b)
	{
		// b may be null, and the implicit bool check covers that before b.name is read; Press
		// returning false means the button could not be pressed as shown.
		if (!Host.Press(b)) Console.WriteLine("(" + (b ? b.name : "that button") + " is not on the screen)");
	}

	static void Krok(float sekundy)
	{
		// Frames are 0.02 s: 0.6 s gives 30 steps and "wait 31" gives 1550; tiny values still give
		// one step, and the loop stops early once the game quits.
		for (int i = 0, n = Math.Max(1, (int)Math.Round(sekundy / 0.02f)); i < n && !Host.HasQuit; i++) Host.Step(0.02f);
	}

	static void Obrazovka()
	{
		PanelManager pm = PanelManager.instance;
		Console.WriteLine("== " + (pm != null && pm.VratSoucasnyPanel() != null ? pm.VratSoucasnyPanel().panel.name : "(no panel)"));
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			Console.WriteLine("   " + (t.transform.parent != null ? t.transform.parent.name + "/" : "") + t.name + ": " + Regex.Replace(t.text, "<[^>]*>", "").Replace("\n", " / "));
		// Log lines gathered since the last print; an entry with several lines keeps its indent on
		// each line.
		foreach (string s in Host.TakeLog()) Console.WriteLine("   | " + s.Trim().Replace("\n", "\n   | "));
	}
}
