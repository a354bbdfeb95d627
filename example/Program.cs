// Merges NEW into SETTINGS, saves SETTINGS and prints the merged items.
using System;
using System.Collections.Generic;

public class Program
{
    public static void Main(string[] args)
    {
        // Exactly two paths are required; otherwise only the usage line is printed and neither
        // file is touched.
        if (args.Length != 2)
        {
            Console.WriteLine("Usage: dotnet run --project example -- SETTINGS NEW");
            return;
        }

        // ListSum changes and returns the SETTINGS list, so items is that list with NEW's values
        // merged in.
        List<SettingsFile.Item> items = SettingsFile.Item.ListSum(SettingsFile.Load(args[0]), SettingsFile.Load(args[1]));
        // Save returns false instead of throwing when the file cannot be written.
        bool saved = SettingsFile.Save(args[0], items);
        foreach (SettingsFile.Item item in items)
            Console.WriteLine(item);
        Console.WriteLine("Saved: " + saved);
    }
}
