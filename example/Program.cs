// The start: `dotnet run --project example -- SCENE` builds SCENE and reads one host command a line.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- SCENE   (scenes: " + string.Join(", ", Scenes.Names) + ")");
            return 2;
        }
        var host = new Host(Console.Out);
        if (!host.Load(string.Join(" ", args))) return 1;
        string line;
        while ((line = Console.ReadLine()) != null) host.Execute(line);
        return 0;
    }
}
