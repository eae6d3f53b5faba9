using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SQLite;
using Xunit;

namespace Tests
{
	/// <summary>The game started through the README's start command (the player), driven as a person would.</summary>
	public sealed class Game : IDisposable
	{
		private readonly Process process;
		private readonly StringBuilder errors = new StringBuilder();
		private readonly Task errorReader;

		public Game(string dataDir = null, string scene = null)
		{
			DataDir = dataDir ?? NewDataDir();
			var player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
			var info = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory
			};
			// ArgumentList quotes each argument, so a data folder path with spaces passes intact.
			// --scene is added only when given.
			foreach (var arg in new[] { "exec", player, "--data", DataDir }.Concat(scene == null ? new string[0] : new[] { "--scene", scene }))
				info.ArgumentList.Add(arg);
			process = Process.Start(info);
			// Standard error is drained on a background task, so the player cannot block on a full
			// error pipe while the test waits on standard output.
			errorReader = Task.Run(() =>
			{
				string line;
				while ((line = process.StandardError.ReadLine()) != null) lock (errors) errors.AppendLine(line);
			});
			// Waits for the first prompt, so Screen already holds the opening screen.
			Screen = ReadScreen();
		}

		public string DataDir { get; private set; }

		/// <summary>The last screen the player printed (with anything printed before it).</summary>
		public string Screen { get; private set; }

		public string Errors { get { lock (errors) return errors.ToString(); } }

		public static string NewDataDir()
		{
			var dir = Path.Combine(Path.GetTempPath(), "soccer-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public string Do(string command)
		{
			process.StandardInput.WriteLine(command);
			process.StandardInput.Flush();
			// One command, then a block until the next prompt, so every command yields exactly one
			// screen.
			return Screen = ReadScreen();
		}

		/// <summary>Runs commands in turn and returns the last screen.</summary>
		public string Do(params string[] commands)
		{
			foreach (var c in commands) Do(c);
			return Screen;
		}

		public bool Shows(string text) { return Screen.Contains(text); }

		/// <summary>The top view's name, without "(Clone)".</summary>
		public string Top { get { return Regex.Match(Screen, @"^== (\S+)", RegexOptions.Multiline).Groups[1].Value.Replace("(Clone)", string.Empty); } }

		/// <summary>Plays on as a person would (auto squad, auto formation, each text and popup answered) until the view is on top.</summary>
		public void PlayUntil(string view)
		{
			// Capped at 600 steps. An unknown screen throws with its text.
			for (var i = 0; i < 600 && Top != view; i++)
			{
				switch (Top)
				{
					case "CalendarView": Do("click nextDayButton"); break;
					case "PlayerPoolView": Do("click extraButton", "click confirm"); break;
					case "MobileView": case "PopupView": Do("click confirm"); break;
					case "TeamManagementView":
						// after a red card the auto formation still names five players: a person keeps the team as it was
						Do("click autoButton");
						Do(Screen.Contains("[confirmButton] (disabled)") && Screen.Contains("[cancel]") ? "click cancel" : "click confirmButton");
						break;
					case "PreMatchView": Do("click nextButton"); break;
					case "MatchController": Do("click speed"); break;
					case "EndOfMatchView": Do("click continueBtn"); break;
					default: throw new Exception("Unexpected screen:\n" + Screen);
				}
			}
			Assert.True(Top == view, "Expected " + view + " on top, but:\n" + Screen);
		}

		/// <summary>A new career (tutorial skipped) quit at the hub, its save then changed by the SQL given (what earlier play would have left).</summary>
		public static string Career(params string[] sql)
		{
			string dir;
			// The game is disposed first, so the player has quit before the save is edited.
			using (var game = new Game()) { game.Do("click skipOnboarding", "click confirm"); dir = game.DataDir; }
			Edit(dir, sql);
			return dir;
		}

		/// <summary>Changes a saved career while the game is not running.</summary>
		public static void Edit(string dir, params string[] sql)
		{
			using (var db = new SQLiteConnection(Path.Combine(dir, "SaveGame.db")))
				foreach (var statement in sql) db.Execute(statement);
		}

		/// <summary>
		/// Counts non-overlapping occurrences: "xx-xx" and "xx" give (5 − 1) / 2 = 2. An empty part
		/// divides by zero.
		/// </summary>
		public static int Count(string text, string part) { return (text.Length - text.Replace(part, string.Empty).Length) / part.Length; }

		/// <summary>The save game the game wrote, to read its tables.</summary>
		public SQLiteConnection Save() { return new SQLiteConnection(Path.Combine(DataDir, "SaveGame.db"), SQLiteOpenFlags.ReadOnly); }

		private string ReadScreen()
		{
			var text = new StringBuilder();
			while (true)
			{
				var c = process.StandardOutput.Read();
				// End of output means the player has exited; its error output is attached.
				if (c < 0) throw new Exception("The player ended:\n" + text + "\n" + Errors);
				text.Append((char)c);
				// The prompt is "> " at the start of the output or of a line; a ">" anywhere else
				// does not end the screen. The prompt is cut from the result.
				if (c == ' ' && text.Length >= 2 && text[text.Length - 2] == '>' && (text.Length == 2 || text[text.Length - 3] == '\n')) break;
			}
			return text.ToString(0, text.Length - 2);
		}

		/// <summary>Quits; fails the test when an exception escaped the game's code (the stand-in logs it as "Exception: ").</summary>
		public void Dispose()
		{
			if (!process.HasExited)
			{
				// Asks the player to quit, closes its input, and kills it after 20 s.
				process.StandardInput.WriteLine("quit");
				process.StandardInput.Close();
				if (!process.WaitForExit(20000)) process.Kill();
			}
			// Waits for the reader so Errors is complete. The leading "\n" lets an exception on
			// the first error line match.
			errorReader.Wait(5000);
			Assert.DoesNotContain("\nException: ", "\n" + Errors);
		}
	}
}
