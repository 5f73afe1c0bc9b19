using System;
using System.IO;
using UnityEngine;

// The host: builds the scenes in code on the UnityEngine stand-in, loads scene 0 and plays the
// commands read from standard input, one a line, until its end, quit or Application.Quit.
Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lift-game");
Scenes.Register();
Host.Start(0);
for (string line = Console.ReadLine(); line != null && Commands.Execute(line, Console.Out); line = Console.ReadLine())
{
}
