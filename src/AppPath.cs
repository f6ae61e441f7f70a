using System;
using System.IO;
using System.Reflection;


public class AppPath
{
    /// <summary>
    /// Returns the folder that holds the program's executable, without a trailing separator.
    /// </summary>
    public static string GetAppPath()
    {
        return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    }
}
