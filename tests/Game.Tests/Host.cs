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
		return Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString());
	}

	/// <summary>
	/// Starts the host with the commands on its standard input and returns what it printed.
	/// </summary>
	public static string Run(string saveFolder, params string[] commands) {
		return RunIn(AppContext.BaseDirectory, saveFolder, commands);
	}

	/// <summary>
	/// A copy of the host whose build profile data has the replacements made, as a build of that profile.
	/// </summary>
	public static string BuildWithProfile(string oldText, string newText) {
		string directory = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString());
		foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine(directory, Path.GetRelativePath(AppContext.BaseDirectory, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		string profile = Path.Combine(directory, "Resources", "Data", "BuildProfiles", "ActiveProfile", "BuildProfile.json");
		File.WriteAllText(profile, File.ReadAllText(profile).Replace(oldText, newText));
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
			process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}
	#endregion
}
