using System;
using System.IO;

namespace clicktoapp
{
    public static class FrameworkSupport
    {
        /// <summary>
        /// A new path in the temp folder: prefix, a unique part, extension.
        /// </summary>
        public static string GetTempFilename(string prefix, string extension)
        {
            return Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString() + extension);
        }
    }
}
