// Plain stand-in of the in-game log viewer: it collects every log line and writes the new ones to the console on each draw.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    private readonly List<string> lines = new List<string>();

    private void OnEnable() { Application.logMessageReceived += Collect; }

    private void OnDisable() { Application.logMessageReceived -= Collect; }

    private void Collect(string condition, string stackTrace, LogType type)
    {
        lines.Add("[log viewer] " + type + ": " + condition);
    }

    public void OnGUIDraw()
    {
        string[] drawn = lines.ToArray();
        lines.Clear();
        foreach (string line in drawn) Console.WriteLine(line);
    }
}
