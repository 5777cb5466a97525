/*
 * Runs player.exe under mono as one process per run, with its data folder passed in GAME_DATA,
 * feeds the semicolon-separated commands as lines ending in quit, and keeps all printed text;
 * Screen then cuts out the part after each show prompt.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>Runs player.exe as a user does: typed commands in, what it prints out, a fresh data folder each.</summary>
public class Play
{
	public string Output;
	public string Data;

	public string Prefs { get { return File.ReadAllText(Path.Combine(Data, "PlayerPrefs.txt")); } }

	public static Play Run(string commands, string prefs = "i:tutorial\t1", string scene = "", string data = null)
	{
		Play play = new Play { Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")) };
		Directory.CreateDirectory(play.Data);
		// With prefs null no file is written, so a new folder means a fresh player and a reused
		// one keeps its saved prefs.
		if (prefs != null) File.WriteAllText(Path.Combine(play.Data, "PlayerPrefs.txt"), prefs.Replace(";", "\n"));
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "player.exe") + "\" " + scene)
		{
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8,
		};
		start.EnvironmentVariables["GAME_DATA"] = play.Data;
		using (Process process = Process.Start(start))
		{
			// The trailing quit and closed input let the player exit, so ReadToEnd returns.
			process.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
			process.StandardInput.Close();
			play.Output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
			process.WaitForExit();
		}
		return play;
	}

	/// <summary>The output after the n-th `show` (1 for the first), up to the next command.</summary>
	public string Screen(int n)
	{
		string[] parts = Output.Split(new[] { "> show\n" }, StringSplitOptions.None);
		// Too few shows throw with the whole output in the message.
		if (n >= parts.Length) throw new System.Exception("OUTPUT:" + Output);
		string screen = parts[n];
		int next = screen.IndexOf("\n> ");
		return next < 0 ? screen : screen.Substring(0, next);
	}
}
