using System.Collections.Generic;
using System.IO;

/// <summary>
/// Lookup table for the plug-in's display strings, with decoded entries cached by id.
/// </summary>
internal static class StringTable
{
    private static BinaryReader reader;
    private static byte[] buffer;
    private static short seed;
    private static int offset;
    private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(20);
    private static byte[] key;

    /// <summary>
    /// The entry of the given id; the table is not shipped, so the id stands in as text.
    /// </summary>
    internal static string GetString(int id)
    {
        return id.ToString();
    }
}
