using System;
using UnityEngine;

// The host: `dotnet run --project example [-- GAME]`, then one command a line.
var player = new Player(args.Length > 0 ? args[0] : Scenes.Main);
Console.WriteLine(player.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    string answer = player.Do(line);
    if (answer != null) Console.WriteLine(answer);
    else if (line.Trim().Length > 0) Console.WriteLine(player.Show());
}
// Unity writes the saved settings when the application quits.
PlayerPrefs.Save();
