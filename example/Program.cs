// The start: builds the scenes, loads the menu, then runs one typed command a line (see README.md).
using System;

Scenes.Start();
Console.WriteLine("loaded scene 1; commands: scene N, frames N, send NAME METHOD [ARG], pref KEY [VALUE], show NAME");
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Host.Run(line));
}
