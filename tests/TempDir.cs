/*
 * Gives each test a fresh temp folder, deleted with all its contents on Dispose, plus helpers to
 * write files in it and map paths into and out of it.
 */
namespace Shell.NET.Core.Tests
{
    using System;
    using System.IO;

    /// <summary>
    /// A folder of the test's own, removed at the end.
    /// </summary>
    public class TempDir : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public TempDir()
        {
            Directory.CreateDirectory(Root);
        }

        public string this[string name]
        {
            get { return Path.Combine(Root, name); }
        }

        public string Write(string name, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this[name]));
            File.WriteAllText(this[name], text);
            return this[name];
        }

        public string Relative(string fname)
        {
            // Drops Root and one separator character, so fname must start with Root followed by a
            // separator.
            return fname.Substring(Root.Length + 1);
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
