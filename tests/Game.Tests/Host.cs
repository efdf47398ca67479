using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the game as a player does: the host program in its own process, on typed commands, from a save folder.
/// </summary>
public static class Host {

	#region Methods
	/// <summary>
	/// A new, empty save folder.
	/// </summary>
	public static string NewSaveFolder() {
		// This only builds the path and creates no folder, so the host is given a folder that does
		// not exist yet.
		return Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString());
	}

	/// <summary>
	/// Starts the host with the commands on its standard input and returns what it printed.
	/// </summary>
	public static string Run(string saveFolder, params string[] commands) {
		return RunIn(AppContext.BaseDirectory, saveFolder, commands);
	}

	/// <summary>
	/// A copy of the host whose data has the replacements made (a file under Resources, its old text, the new text, and so on), as a build of that data.
	/// </summary>
	public static string BuildWith(params string[] replacements) {
		string directory = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString());
		// The whole build is copied, so the replacements change only this copy and never the data
		// other tests run from.
		foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine(directory, Path.GetRelativePath(AppContext.BaseDirectory, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// Replacements come in threes. A length that is not a multiple of three makes
		// replacements[i + 1] or [i + 2] out of range. Replace changes every occurrence, and old
		// text that is not found leaves the file as it was without an error.
		for (int i = 0; i < replacements.Length; i += 3) {
			string data = Path.Combine(directory, "Resources", replacements[i]);
			File.WriteAllText(data, File.ReadAllText(data).Replace(replacements[i + 1], replacements[i + 2]));
		}
		return directory;
	}

	/// <summary>
	/// Starts the host in the directory with the commands on its standard input and returns what it printed.
	/// </summary>
	public static string RunIn(string directory, string saveFolder, params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", string.Format("Host.dll --save \"{0}\"", saveFolder)) {
			WorkingDirectory = directory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false
		};
		using (Process process = Process.Start(start)) {
			// "quit" is appended so the host ends after the last command. Closing the input also
			// ends it at end of input.
			process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			process.StandardInput.Close();
			// All output is read before WaitForExit, so the host cannot block on a full output
			// pipe while this waits for it.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}
	#endregion
}
