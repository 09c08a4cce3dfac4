// The start: does the host's part, loads the logo scene and reads typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Words are split on single spaces with empty entries dropped, so "click  Play 2" still gives
    /// three words.
    /// </summary>
    const string Usage = "commands: click NAME [N], hold NAME [N], release NAME [N], key K, wait SECONDS, look, quit";

    public static void Main()
    {
        // Scene builders and level prefabs are registered before the first load, which looks
        // scenes up by name.
        Scenes.Register();
        Application.LoadLevel("Logo");
        // One frame runs so the logo scene's scripts get their Start before the first command is
        // read.
        Host.Step();
        Console.WriteLine(Usage);
        string line;
        // Reading stops at end of input or when Run returns false for quit.
        while ((line = Console.ReadLine()) != null && Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
        {
        }
        // Stored progress is written out before the program ends.
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command and at least one frame; false on quit.</summary>
    static bool Run(string[] words)
    {
        if (words.Length == 0) return true;
        string command = words[0];
        if (command == "quit") return false;
        // wait advances its own frames and returns early, so it gets no extra Step; the number is
        // read with the invariant culture, so 0.5 needs a dot, and a malformed number throws.
        if (command == "wait" && words.Length > 1) { Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return true; }
        if (command == "look") Console.Write(Host.Look());
        else if (command == "key" && words.Length > 1 && Enum.TryParse(words[1], true, out KeyCode key)) Host.Key(key);
        else if ((command == "click" || command == "hold" || command == "release") && words.Length > 1)
        {
            // The optional N picks the N-th active object of that name, 1 when absent; a
            // non-numeric N throws.
            GameObject target = Host.Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
            if (target == null) Console.WriteLine("no active object " + words[1]);
            else if (command == "click") Host.Click(target);
            else if (command == "hold") Host.PointerDown(target);
            else Host.PointerUp(target);
        }
        else Console.WriteLine(Usage);
        // Each other command, a usage reprint included, is followed by one frame, in which a key
        // queued by Host.Key becomes visible to Input.
        Host.Step();
        return true;
    }
}
