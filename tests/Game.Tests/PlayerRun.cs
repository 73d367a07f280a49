/*
 * Starts TestPlayer.dll under dotnet with a save folder as both its --save argument and its
 * working directory, feeds it newline-separated commands on standard input and keeps its standard
 * output, standard error and save folder. SaveWith writes a starting save as Base64 JSON, and
 * SavedKeys reads back what the player left there. Level, Won and Lost build on Play for
 * single-level scripts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Xunit;

// Runs the player (TestPlayer.dll) as its own process: one game per process, as GameDataManager keeps static state.
public class PlayerRun
{
    public string Out, Err, Save;

    public static PlayerRun Play(string commands, string saveDir = null, params string[] options)
    {
        // A null folder gives a fresh empty one, which is a game with no save.
        saveDir ??= Directory.CreateTempSubdirectory("player").FullName;
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = saveDir };
        foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "TestPlayer.dll"), "--save", saveDir }.Concat(options))
            psi.ArgumentList.Add(a);
        using var p = Process.Start(psi);
        // Both pipes are read before the commands are written, so a player printing more than a
        // pipe buffer holds cannot block and leave WaitForExit hanging.
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        p.StandardInput.WriteLine(commands);
        // Closing standard input marks the end of the commands.
        p.StandardInput.Close();
        // After 60 s the whole process tree is killed; the unbounded wait then lets the killed
        // process finish so both reads complete.
        bool done = p.WaitForExit(60000);
        if (!done) p.Kill(true);
        p.WaitForExit();
        var run = new PlayerRun { Out = output.Result, Err = error.Result, Save = saveDir };
        // A timeout or non-zero exit code fails with all output attached.
        Assert.True(done && p.ExitCode == 0, "player did not end well:\n" + run.Out + run.Err);
        return run;
    }

    // A save folder whose save file holds these keys and values (FileManager's format).
    public static string SaveWith(params string[] keyValues)
    {
        var dir = Directory.CreateTempSubdirectory("player").FullName;
        // Even positions are keys and odd ones values: SaveWith("a", "1", "b", "2") writes
        // {"keys":["a","b"],"values":["1","2"]}.
        var json = System.Text.Json.JsonSerializer.Serialize(new { keys = keyValues.Where((_, i) => i % 2 == 0), values = keyValues.Where((_, i) => i % 2 == 1) });
        File.WriteAllText(Path.Combine(dir, AppConst.GameGlobalFile), Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
        return dir;
    }

    /// <summary>
    /// Fails when "[Error]" appears anywhere in either stream.
    /// </summary>
    public void NoErrors() => Assert.DoesNotContain("[Error]", Out + Err);

    // The save file's keys and values.
    public Dictionary<string, string> SavedKeys()
    {
        var json = JsonDocument.Parse(Convert.FromBase64String(File.ReadAllText(Path.Combine(Save, AppConst.GameGlobalFile)))).RootElement;
        // Zip pairs keys with values by position; ToDictionary throws if a key appears twice.
        return json.GetProperty("keys").EnumerateArray().Zip(json.GetProperty("values").EnumerateArray()).ToDictionary(p => p.First.GetString(), p => p.Second.GetString());
    }

    /// <summary>
    /// Null when the key was never saved.
    /// </summary>
    public string Saved(string key) => SavedKeys().GetValueOrDefault(key);

    // Starts level n from a save that reaches it (unless save is given) and plays the commands, "; " between them.
    public static PlayerRun Level(int n, string commands, string save = null, params string[] options)
    {
        // Btn_Start is prepended to enter the level from the menu, and without a given save the
        // run starts at level n.
        var run = Play(("click Btn_Start; " + commands).Replace("; ", "\n"), save ?? SaveWith(AppConst.KeyLevelNow, n.ToString()), options);
        run.NoErrors();
        return run;
    }

    public static string Won(int n, string commands, string save = null, params string[] options)
    {
        // A final show prints the result window that these checks read.
        var run = Level(n, commands + "; show", save, options);
        Assert.Contains("Txt_Result \"Level Cleared!\"", run.Out);
        Assert.Equal("True", run.Saved($"L{n}A0"));
        Assert.Equal((n + 1).ToString(), run.Saved(AppConst.KeyLevelNow));
        return run.Out;
    }

    // The loss earns this level's achievement only (none when null).
    public static string Lost(int n, string commands, int? achievement, string save = null)
    {
        var run = Level(n, commands + "; show", save);
        Assert.Contains("Txt_Result \"Level Failed\"", run.Out);
        // Only this level's achievement keys are compared: Lost(2, ..., 2) needs exactly
        // ["L2A2=True"], and a null achievement needs none.
        Assert.Equal(achievement == null ? new string[0] : new[] { $"L{n}A{achievement}=True" }, run.SavedKeys().Where(p => p.Key.StartsWith($"L{n}A")).Select(p => $"{p.Key}={p.Value}"));
        // The saved level must stay at n.
        Assert.Equal(n.ToString(), run.Saved(AppConst.KeyLevelNow));
        return run.Out;
    }
}
