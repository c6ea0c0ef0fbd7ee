// The start: builds the scene, then plays it from commands typed one a line.
using System;
using System.Globalization;

// Invariant culture keeps every printed number in one format on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Build();
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Scene.Do(line) ? Scene.Status() : "unknown, or not pressed: " + line);
}
