using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the program does: example/'s commands over the stand-in's player loop, on
/// a data folder of the tests' own.
/// </summary>
public abstract class Play
{
    static Play() => Engine.dataFolder = Path.Combine(Path.GetTempPath(), "balloon-tests");

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(7);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    /// <summary>What the commands print.</summary>
    protected static string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static GameObject[] Clones(string name) => Engine.Objects().Where(g => g.name == name + "(Clone)").ToArray();
    protected static void Frame() => Engine.Frame(Program.FrameTime);

    /// <summary>The width and height that a PNG's header gives.</summary>
    protected static (int, int) PngSize(string file)
    {
        var png = File.ReadAllBytes(file);
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
        return (png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
    }
}
