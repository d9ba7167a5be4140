using System;
using System.IO;

namespace PelnoDor
{
    public static class ApiUtils
    {
        /// <summary>
        /// The user's Downloads folder, the default place for opened and exported files.
        /// </summary>
        public static string GetDownloadFolderPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
        }
    }
}
