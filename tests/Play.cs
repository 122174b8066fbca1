// Test helper: starts the console player at a scene with a fresh data folder, types commands, keeps what it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;

class Play
{
    public readonly string dir = Path.Combine(Path.GetTempPath(), "carstunts-" + Guid.NewGuid().ToString("N"));
    public string output;

    // data is DataFile.dat's JSON and prefs is PlayerPrefs.json's, as an earlier run would leave them.
    public Play(string data = null, string prefs = null)
    {
        Directory.CreateDirectory(dir);
        if (data != null)
            File.WriteAllText(Path.Combine(dir, "DataFile.dat"), data);
        if (prefs != null)
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs);
    }

    public Play Run(string scene, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        start.ArgumentList.Add(dir);
        start.ArgumentList.Add(scene);
        using var player = Process.Start(start);
        var read = player.StandardOutput.ReadToEndAsync();
        foreach (var command in commands)
            player.StandardInput.WriteLine(command);
        player.StandardInput.Close();
        output = read.Result;
        player.WaitForExit();
        return this;
    }

    // What each "show" printed, in order.
    public string[] shows { get { return output.Split("== scene ").Skip(1).ToArray(); } }

    public int saved(string field) { return json("DataFile.dat").GetProperty(field).GetInt32(); }

    public int pref(string key) { return json("PlayerPrefs.json").TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0; }

    JsonElement json(string file) { return JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, file))).RootElement; }
}
