using System.IO;

public static class WriteTempFileUtils
{
    /// <summary>The folder part of a file path; empty for a bare file name.</summary>
    public static string ExtractDirectory(string path) => Path.GetDirectoryName(path);

    /// <summary>Creates the folder when it is missing; an empty one names no folder.</summary>
    public static void CreateDirectory(string directory)
    {
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }
    }
}
