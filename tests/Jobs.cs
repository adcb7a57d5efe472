using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, played through the example's commands and read off what it prints.
public class Jobs
{
    readonly StringWriter console = new();

    public Jobs()
    {
        Console.SetOut(console);
        Engine.objects.Clear();
        PlayerPrefs.SetInt("bS", 0);
        Program.Start();
    }

    string Run(params string[] lines)
    {
        console.GetStringBuilder().Clear();
        foreach (var line in lines) Program.Run(line);
        return console.ToString();
    }

    static void Has(string output, params string[] texts) => Assert.All(texts, text => Assert.Contains(text, output));

    [Fact]
    public void MenuPlay() => Has(Run("Menu Play", "Fader LoadScene"), "Menu 0 0 False", "Fader plays FadeOut", "Hammer 0 0");
}
