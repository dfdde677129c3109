// Stands in for the maker's library LR, which can't be had: the application settings and the
// command-line application that a window is built from.
namespace LR.App
{
    using System.Collections.Specialized;
    using System.IO;

    /// <summary>
    /// Settings by name, that Save writes to their file as name=value lines.
    /// </summary>
    public class AppConfig : NameValueCollection
    {
        public string FileName;

        public AppConfig(string fileName)
        {
            FileName = fileName;
        }

        public void Save()
        {
            using (StreamWriter writer = new StreamWriter(FileName))
                foreach (string key in AllKeys)
                    writer.WriteLine(key + "=" + this[key]);
        }
    }

    public class CmdLineApp
    {
    }
}

// Stands in for the maker's library LR, which can't be had: the culture of the user interface.
namespace LR.Shared
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class Localizer
    {
        private static List<ResourceManager> s_managers = new List<ResourceManager>();

        /// <summary>
        /// The culture in use, which each new thread is set to.
        /// </summary>
        public static CultureInfo Culture = CultureInfo.CurrentUICulture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddCompiledResourceManager(string baseName)
        {
            s_managers.Add(new ResourceManager(baseName, Assembly.GetCallingAssembly()));
        }

        public static void SetCulture(string name)
        {
            Culture = CultureInfo.GetCultureInfo(name);
            Thread.CurrentThread.CurrentUICulture = Culture;
        }
    }
}
