using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// Runs the player (TestPlayer.dll) as its own process: one game per process, as GameDataManager keeps static state.
public class PlayerRun
{
    public string Out, Err, Save;

    public static PlayerRun Play(string commands, string saveDir = null, params string[] options)
    {
        saveDir ??= Directory.CreateTempSubdirectory("player").FullName;
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = saveDir };
        foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "TestPlayer.dll"), "--save", saveDir }.Concat(options))
            psi.ArgumentList.Add(a);
        using var p = Process.Start(psi);
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        p.StandardInput.WriteLine(commands);
        p.StandardInput.Close();
        bool done = p.WaitForExit(60000);
        if (!done) p.Kill(true);
        p.WaitForExit();
        var run = new PlayerRun { Out = output.Result, Err = error.Result, Save = saveDir };
        Assert.True(done && p.ExitCode == 0, "player did not end well:\n" + run.Out + run.Err);
        return run;
    }

    // A save folder whose save file holds these keys and values (FileManager's format).
    public static string SaveWith(params string[] keyValues)
    {
        var dir = Directory.CreateTempSubdirectory("player").FullName;
        var json = System.Text.Json.JsonSerializer.Serialize(new { keys = keyValues.Where((_, i) => i % 2 == 0), values = keyValues.Where((_, i) => i % 2 == 1) });
        File.WriteAllText(Path.Combine(dir, AppConst.GameGlobalFile), Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
        return dir;
    }

    public void NoErrors() => Assert.DoesNotContain("[Error]", Out + Err);
}
