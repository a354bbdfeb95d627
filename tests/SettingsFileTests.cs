/*
 * Checks how settings files are read, written, merged and printed. TempPath gives each test a new
 * random directory so files never collide, and LoadText writes the given text there before calling
 * Load. AssertItem compares the name, value and description of one item. Save is also expected to
 * return false rather than throw when it cannot write.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class SettingsFileTests
{
    private static string TempPath()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, "settings.txt");
    }

    private static List<SettingsFile.Item> LoadText(string text)
    {
        string path = TempPath();
        File.WriteAllText(path, text);
        return SettingsFile.Load(path);
    }

    private static void AssertItem(string name, string value, string description, SettingsFile.Item item)
    {
        Assert.Equal(name, item.VariableName);
        Assert.Equal(value, item.Value);
        Assert.Equal(description, item.Description);
    }

    [Fact]
    public void LoadReadsItemsAndSkipsLinesWithoutEquals()
    {
        // The line without '=' is dropped, spaces around the name and value are trimmed, and the
        // text after "//" becomes the description.
        List<SettingsFile.Item> items = LoadText("Port = 80 // listen port\r\nno equals\r\nHost = example\r\n");
        Assert.Equal(2, items.Count);
        AssertItem("Port", "80", "listen port", items[0]);
        AssertItem("Host", "example", null, items[1]);
        Assert.Empty(SettingsFile.Load(TempPath()));
        // LF-only line endings must give the same items as CRLF.
        items = LoadText("Port = 80 // listen port\nHost = example\n");
        Assert.Equal(2, items.Count);
        AssertItem("Host", "example", null, items[1]);
        // The split happens at the first "//", so the one inside the URL stays in the description;
        // the tab is trimmed too.
        AssertItem("Url", "x", "see http://host", LoadText("Url = x\t// see http://host\r\n")[0]);
    }

    [Fact]
    public void SaveWritesWhatLoadReadsBack()
    {
        string path = TempPath();
        List<SettingsFile.Item> items = new List<SettingsFile.Item>();
        items.Add(new SettingsFile.Item("Port", "80", "listen port"));
        items.Add(new SettingsFile.Item("Host", "example"));
        Assert.True(SettingsFile.Save(path, items));
        // Nothing follows the value before CRLF when an item has no description.
        Assert.Contains("Host = example\r\n", File.ReadAllText(path));
        List<SettingsFile.Item> loaded = SettingsFile.Load(path);
        Assert.Equal(2, loaded.Count);
        AssertItem("Port", "80", "listen port", loaded[0]);
        AssertItem("Host", "example", null, loaded[1]);
        // The parent directory does not exist, so Save fails.
        Assert.False(SettingsFile.Save(Path.Combine(path + ".missing", "settings.txt"), items));
        // FileShare.None keeps Save from opening the file while this stream is open.
        using (FileStream locked = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Assert.False(SettingsFile.Save(path, items));
    }

    [Fact]
    public void ListSumSetsValuesByNameAndAddsNewItemsToA()
    {
        List<SettingsFile.Item> a = new List<SettingsFile.Item>();
        a.Add(new SettingsFile.Item("Port", "80", "listen port"));
        List<SettingsFile.Item> b = new List<SettingsFile.Item>();
        b.Add(new SettingsFile.Item("Port", "8080", "other"));
        b.Add(new SettingsFile.Item("Host", "example"));
        // Port takes b's value but keeps a's description, and Host is appended to a.
        Assert.Same(a, SettingsFile.Item.ListSum(a, b));
        Assert.Equal(2, a.Count);
        AssertItem("Port", "8080", "listen port", a[0]);
        AssertItem("Host", "example", null, a[1]);
    }

    [Fact]
    public void ToStringShowsNameValueAndDescription()
    {
        Assert.Equal("Port: 80 // listen port", new SettingsFile.Item("Port", "80", "listen port").ToString());
    }
}
