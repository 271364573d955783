/*
 * True when the file exists and some line, trimmed, equals text.
 */
using System.IO;
using System.Linq;

public class TxtHelper
{
    public static bool Contains(string path, string text)
    {
        return File.Exists(path) && File.ReadAllLines(path).Any(line => line.Trim() == text);
    }
}
