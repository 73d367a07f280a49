using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

// Test-only start: sets stand-in state that only tests may set, then runs the player.
public static class Launcher
{
    public static void Main(string[] args)
    {
        if (args.Contains("--offline")) Application.internetReachability = NetworkReachability.NotReachable;
        if (args.Contains("--ads-ready")) Advertisement.TestReady = true;
        Program.Main(args.Where(a => a != "--offline" && a != "--ads-ready").ToArray());
    }
}
