using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

// Plays 50 frames a second of real time; each line read is applied at the next frame.
var lines = new ConcurrentQueue<string>();
Task.Run(() =>
{
    string line;
    do
    {
        lines.Enqueue((line = Console.ReadLine())?.Trim());
    }
    while (line != null);
});

Host.Load();
var clock = Stopwatch.StartNew();
for (int frame = 1; !Application.quit; frame++)
{
    while (lines.TryDequeue(out var line))
    {
        Host.Command(line);
    }
    Engine.Frame(0.02f);
    if (frame % 50 == 0)
    {
        Console.WriteLine(Host.Screen());
    }
    // Frame N is due N × 20 ms after the start, so a slow frame shortens the next sleep instead of
    // delaying all later frames.
    Thread.Sleep((int)Math.Max(0, frame * 20 - clock.ElapsedMilliseconds));
}
