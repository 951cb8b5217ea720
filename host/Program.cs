// The host: starts the app's launcher activity through the Android stand-in, prints the screen, then runs one action per line of standard input
// (screen, tap ID, type ID TEXT, check ID, pick ID N, back, dialog positive|negative|neutral, photo FILE, scan TEXT, say TEXT, gps LAT LON, wait, quit),
// printing "> action" and the screen after each, until quit, end of input, or the app ending its process.
using System;
using StandIn;

static class Program
{
    static void Main()
    {
        Console.WriteLine(Device.Start(typeof(MainActivity).Assembly));
        string line;
        while (!Device.Ended && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            Console.WriteLine(Device.Do(line));
        }
    }
}
