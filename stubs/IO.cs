// Stands in for the maker's library LR, which can't be had: the folder scanner, the file helpers
// and the file exceptions that the engines call.
namespace LR.IO
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Lists the files or folders below BaseDirectory that match an include pattern and no exclude
    /// pattern.
    /// </summary>
    public class DirectoryScanner
    {
        public string BaseDirectory;
        public StringCollection Includes = new StringCollection();
        public StringCollection Excludes = new StringCollection();
        /// <summary>
        /// Once set, the enumeration in progress ends.
        /// </summary>
        public bool ScanStopped;

        public IEnumerable<string> FileNames
        {
            get { return Scan(true); }
        }
        public IEnumerable<string> DirectoryNames
        {
            get { return Scan(false); }
        }

        private IEnumerable<string> Scan(bool files)
        {
            string baseDir = BaseDirectory ?? "";
            string root = baseDir == "" ? "." : baseDir;
            List<Regex> includes = Patterns(Includes);
            List<Regex> excludes = Patterns(Excludes);
            List<string> names = new List<string>();
            // A name with no wildcard is given even when the file is missing.
            if (files)
                foreach (string include in Includes)
                    if (!string.IsNullOrEmpty(include) && include.IndexOfAny(new char[] { '*', '?' }) < 0)
                        names.Add(include.Replace('\\', Path.DirectorySeparatorChar));
            IEnumerable<string> all = Directory.Exists(root) ? names.Concat(Walk(root, "", files)) : names;

            HashSet<string> seen = new HashSet<string>();
            foreach (string name in all)
            {
                if (ScanStopped)
                    yield break;
                string slashed = name.Replace('\\', '/');
                if (includes.Exists(r => r.IsMatch(slashed)) && !excludes.Exists(r => r.IsMatch(slashed)) && seen.Add(name))
                    yield return Path.Combine(baseDir, name);
            }
        }

        /// <summary>
        /// '\' and '/' separate folders, '*' and '?' match within a name, '**' any number of folders.
        /// </summary>
        private static List<Regex> Patterns(StringCollection patterns)
        {
            List<Regex> list = new List<Regex>();
            foreach (string pattern in patterns)
            {
                if (string.IsNullOrEmpty(pattern))
                    continue;
                string regex = Regex.Escape(pattern.Replace('\\', '/')).Replace(@"\*\*/", "(.*/)?")
                    .Replace(@"\*\*", ".*").Replace(@"\*", "[^/]*").Replace(@"\?", "[^/]");
                list.Add(new Regex("^" + regex + "$", RegexOptions.IgnoreCase));
            }
            return list;
        }

        /// <summary>
        /// The relative names below root, files before folders, each level in ordinal order.
        /// </summary>
        private static IEnumerable<string> Walk(string root, string dir, bool files)
        {
            string path = Path.Combine(root, dir);
            if (files)
                foreach (string f in Sorted(Directory.GetFiles(path)))
                    yield return Path.Combine(dir, Path.GetFileName(f));
            foreach (string d in Sorted(Directory.GetDirectories(path)))
            {
                string name = Path.Combine(dir, Path.GetFileName(d));
                if (!files)
                    yield return name;
                foreach (string sub in Walk(root, name, files))
                    yield return sub;
            }
        }

        private static string[] Sorted(string[] names)
        {
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }
    }

    public class FileLib
    {
        public static string RelativeName(string dir, string fname)
        {
            string full = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir).TrimEnd(Path.DirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            string name = Path.GetFullPath(fname);
            return name.StartsWith(full, StringComparison.Ordinal) ? name.Substring(full.Length) : fname;
        }

        /// <summary>
        /// The same relative name under dir2 as fname has under dir1.
        /// </summary>
        public static string ReplacePath(string fname, string dir1, string dir2)
        {
            return Path.Combine(dir2 ?? "", RelativeName(dir1, fname));
        }

        /// <summary>
        /// Creates the folder that will hold fname.
        /// </summary>
        public static void CheckFileDir(string fname)
        {
            string dir = Path.GetDirectoryName(fname);
            if (!string.IsNullOrEmpty(dir))
                Attempt("create the folder of", fname, () => Directory.CreateDirectory(dir));
        }

        public static void EnsureReadWrite(string fname)
        {
            File.SetAttributes(fname, File.GetAttributes(fname) & ~FileAttributes.ReadOnly);
        }

        public static StreamReader OpenTextFileForRead(string fname)
        {
            return OpenTextFileForRead(fname, Encoding.UTF8);
        }

        public static StreamReader OpenTextFileForRead(string fname, Encoding encoding)
        {
            return Attempt("read", fname, () => new StreamReader(fname, encoding, true));
        }

        public static FileStream OpenBinaryFileForRead(string fname)
        {
            return Attempt("read", fname, () => new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read));
        }

        public static StreamWriter CreateTextFile(string fname, Encoding encoding)
        {
            return Attempt("create", fname, () => new StreamWriter(fname, false, encoding));
        }

        /// <summary>
        /// Gives what open gives; a failure is thrown as a FileException naming the file.
        /// </summary>
        private static T Attempt<T>(string what, string fname, Func<T> open)
        {
            try
            {
                return open();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new FileException("Cannot " + what + " " + fname + ": " + e.Message, e);
            }
        }

        /// <summary>
        /// src replaces dst; with backup the former dst stays as dst + ".bak".
        /// </summary>
        public static void SafeMoveFiles(string src, string dst, bool backup)
        {
            try
            {
                if (backup && File.Exists(dst))
                    File.Copy(dst, dst + ".bak", true);
                File.Copy(src, dst, true);
                File.Delete(src);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new MoveFileException(src, dst, e);
            }
        }
    }

    // ============================================================
    // Exceptions
    // ============================================================
    public class FileException : Exception
    {
        public FileException(string message, Exception e) : base(message, e) {}
    }

    public class CopyFileException : FileException
    {
        public CopyFileException(string src, string dst, Exception e)
            : base("Cannot copy " + src + " to " + dst + ": " + e.Message, e) {}
    }

    public class MoveFileException : FileException
    {
        public MoveFileException(string src, string dst, Exception e)
            : base("Cannot move " + src + " to " + dst + ": " + e.Message, e) {}
    }

    public class DeleteFileException : FileException
    {
        public DeleteFileException(string fname) : base("Cannot delete " + fname, null) {}
        public DeleteFileException(string fname, Exception e) : base("Cannot delete " + fname + ": " + e.Message, e) {}
    }
}
