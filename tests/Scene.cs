using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene as example/ builds it, with PlayerPrefs in a file of the test's own, and keeps
/// what the stand-in prints.
/// </summary>
static class Scene
{
    public static readonly StringWriter printed = new StringWriter();

    public static void Load(string scene, string prefs = null, int width = 800, int height = 480)
    {
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        printed.GetStringBuilder().Clear();
        Console.SetOut(printed);
        Program.Load(scene, width, height);
    }

    public static string Step(string line) => Program.Step(line);
    public static string Value(string state, string key) => Regex.Match(state, $@"\b{key}=(\S*)").Groups[1].Value;
    public static float Number(string state, string key) => float.Parse(Value(state, key), CultureInfo.InvariantCulture);
    public static T Find<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c);
}
