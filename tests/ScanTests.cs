/*
 * Runs each command engine straight against files in a TempDir, with no window, and turns what it
 * reports into short strings for exact asserts. The helpers set up one engine, hook its events to
 * record paths relative to the folder, run it once and join the results. Each assert therefore
 * pins both which files or lines were reported and in what order. GrepEngine covers its option
 * modes and file errors, TouchEngine covers include and exclude patterns and setting times, and
 * WhereEngine and SameFilesEngine cover listing and comparing trees.
 */
namespace Shell.NET.Core.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using LR.IO;
    using Shell.NET.Core.Engines;
    using Xunit;

    public class ScanTests
    {
        /// <summary>
        /// setup runs before Pattern is set; the result is the returned count, a space, then line
        /// events as path:line, file events as path and count events as path=count, in the order
        /// raised, so with no events the string ends in the space.
        /// </summary>
        private static string Grep(TempDir dir, Action<GrepEngine> setup, string pattern)
        {
            GrepEngine grep = new GrepEngine();
            setup(grep);
            grep.Pattern = pattern;
            List<string> events = new List<string>();
            grep.OnLineMatch += (f, n, l) => events.Add(dir.Relative(f) + ":" + n);
            grep.OnFileMatch += f => events.Add(dir.Relative(f));
            grep.OnFileCount += (f, c) => events.Add(dir.Relative(f) + "=" + c);
            int count = grep.DoGrep(dir.Root, "*.txt");
            return count + " " + string.Join(",", events);
        }

        [Fact]
        public void GrepModes()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "foo\nbar\nFoo bar\n");
                dir.Write("b.txt", "bar\n");
                Assert.Equal("2 a.txt:1,a.txt:3", Grep(dir, g => g.OptIgnoreCase = true, "foo"));
                Assert.Equal("1 a.txt:1", Grep(dir, g => g.OptRegex = true, "^fo+$"));
                // Without OptRegex the pattern is taken literally, and no line contains the text
                // fo+.
                Assert.Equal("0 ", Grep(dir, g => {}, "fo+"));
                Assert.Equal("3 a.txt:2,a.txt:3,b.txt:1", Grep(dir, g => g.OptReverse = true, "foo"));
                // In file mode the count is of files, 2, not of lines.
                Assert.Equal("2 a.txt,b.txt", Grep(dir, g => g.OptFileMode = true, "bar"));
                // Count mode reports every file, b.txt with 0, and returns the total of matching
                // lines, 1.
                Assert.Equal("1 a.txt=1,b.txt=0", Grep(dir, g => g.OptCountMode = true, "foo"));
                Assert.Equal("2 a.txt:2,b.txt:1", Grep(dir, g => g.OptFirstOnly = true, "bar"));
                // With OptErrCode the call returns 1 and raises no match events.
                Assert.Equal("1 ", Grep(dir, g => g.OptErrCode = true, "foo"));
            }
        }

        [Fact]
        public void GrepFileErrorSkipsOrAborts()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "foo\n");
                string[] files = { "missing.txt", "a.txt" };
                GrepEngine grep = new GrepEngine();
                grep.Pattern = "foo";
                List<string> errors = new List<string>();
                // This handler leaves abort false, so the missing file is reported and skipped and
                // a.txt still gives 1 match.
                grep.OnFileError += (string f, FileException e, ref bool abort) => errors.Add(dir.Relative(f));
                Assert.Equal(1, grep.DoGrep(dir.Root, files));
                Assert.Equal(new[] { "missing.txt" }, errors);

                GrepEngine aborted = new GrepEngine();
                aborted.Pattern = "foo";
                aborted.OnFileError += (string f, FileException e, ref bool abort) => abort = true;
                // Setting abort makes DoGrep throw ScanAbortedException; StatTotalFiles of 1 shows
                // the failing file was counted and a.txt was never reached.
                Assert.Throws<ScanAbortedException>(() => aborted.DoGrep(dir.Root, files));
                Assert.Equal(1, aborted.StatTotalFiles);
            }
        }

        /// <summary>
        /// Lists, in order, every name TouchEngine passes to OnProcessingFile with no options set.
        /// </summary>
        private static string Scanned(TempDir dir, string[] includes, params string[] excludes)
        {
            TouchEngine touch = new TouchEngine();
            touch.BaseDirectory = dir.Root;
            touch.Includes.AddRange(includes);
            touch.Excludes.AddRange(excludes);
            List<string> names = new List<string>();
            touch.OnProcessingFile += f => names.Add(dir.Relative(f));
            touch.DoTouch();
            return string.Join(",", names);
        }

        [Fact]
        public void ScannerPatterns()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "");
                dir.Write("sub/b.txt", "");
                dir.Write("sub/deep/c.txt", "");
                dir.Write("sub/d.log", "");
                // A pattern without ** matches only at the top level.
                Assert.Equal("a.txt", Scanned(dir, new[] { "*.txt" }));
                Assert.Equal("a.txt,sub/b.txt,sub/deep/c.txt", Scanned(dir, new[] { "**/*.txt" }));
                // A backslash works as a separator, and ? matches one character, so ?x? takes txt
                // but not log.
                Assert.Equal("sub/b.txt,sub/d.log", Scanned(dir, new[] { "sub\\*.?x?", "sub/*.log" }));
                // The exclude drops everything under sub/deep.
                Assert.Equal("a.txt,sub/b.txt", Scanned(dir, new[] { "**/*.txt" }, "sub/deep/**"));
                // A plain name is reported even when absent, and a.txt, matched by two includes,
                // is reported once at the place of its first include.
                Assert.Equal("gone.txt,a.txt", Scanned(dir, new[] { "gone.txt", "a.txt", "*.txt" }));
                // Empty and null includes give no names and no exception.
                Assert.Equal("", Scanned(dir, new[] { "", null }));
                // Without OptCreate the absent name is not created.
                Assert.False(File.Exists(dir["gone.txt"]));
            }
        }

        [Fact]
        public void TouchSetsTimesAndCreates()
        {
            using (TempDir dir = new TempDir())
            {
                string old = dir.Write("a.txt", "x");
                DateTime when = new DateTime(2020, 1, 2, 3, 4, 5);
                TouchEngine touch = new TouchEngine();
                // OptCreate makes the include new.txt, which matches no file, create one;
                // OnFileCreated fires only for it, not for the existing a.txt.
                touch.OptCreate = true;
                touch.OptRefdate = when;
                touch.BaseDirectory = dir.Root;
                touch.Includes.AddRange(new[] { "*.txt", "new.txt" });
                List<string> created = new List<string>();
                touch.OnFileCreated += f => created.Add(dir.Relative(f));
                touch.DoTouch();

                Assert.Equal(new[] { "new.txt" }, created);
                // Both write and access times of an existing file take OptRefdate, and so does the
                // write time of the created file.
                Assert.Equal(when, File.GetLastWriteTime(old));
                Assert.Equal(when, File.GetLastAccessTime(old));
                Assert.Equal(when, File.GetLastWriteTime(dir["new.txt"]));
            }
        }

        private static string Where(TempDir dir, bool filesOnly, bool dirsOnly)
        {
            // Every path is included and .log files are excluded, so b.log never appears; folders
            // are recorded with a trailing slash.
            WhereEngine where = new WhereEngine();
            where.OptFilesOnly = filesOnly;
            where.OptDirsOnly = dirsOnly;
            List<string> found = new List<string>();
            where.OnFoundFile += f => found.Add(dir.Relative(f));
            where.OnFoundDirectory += d => found.Add(dir.Relative(d) + "/");
            where.DoWhere(dir.Root, "**/*", "**/*.log");
            return string.Join(",", found);
        }

        [Fact]
        public void WhereListsFilesAndFolders()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "");
                dir.Write("b.log", "");
                dir.Write("sub/c.txt", "");
                // The folder sub/ comes after the file inside it; OptFilesOnly drops it and
                // OptDirsOnly keeps only it.
                Assert.Equal("a.txt,sub/c.txt,sub/", Where(dir, false, false));
                Assert.Equal("a.txt,sub/c.txt", Where(dir, true, false));
                Assert.Equal("sub/", Where(dir, false, true));
            }
        }

        private static string Compare(TempDir dir, bool binary, bool errorCode)
        {
            SameFilesEngine same = new SameFilesEngine();
            same.OptBinary = binary;
            same.OptErrorCode = errorCode;
            List<string> events = new List<string>();
            same.OnIdenticalFiles += (f1, f2) => events.Add("=" + dir.Relative(f2));
            same.OnDifferentFiles += (f1, f2) => events.Add("!" + dir.Relative(f2));
            same.OnFileNotFound += f => events.Add("?" + dir.Relative(f));
            bool result = same.SameFiles(dir["one"], dir["two"], "**/*.txt");
            return result + " " + string.Join(",", events) + " " + same.StatTotalFiles
                + "/" + same.StatTotalIdenticals + "/" + same.StatTotalDifferents;
        }

        [Fact]
        public void SameFilesComparesTextAndBytes()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("one/a.txt", "x\ny");
                dir.Write("two/a.txt", "x\ny");
                dir.Write("one/b.txt", "x");
                dir.Write("two/b.txt", "x\nmore");
                dir.Write("one/c.txt", "z");
                dir.Write("one/sub/d.txt", "abc");
                dir.Write("two/sub/d.txt", "abd");
                // c.txt exists only under one, so it raises a not-found and then a different
                // event; a, b, c and sub/d make 4 files, 1 identical and 3 different, and the
                // binary compare agrees.
                string all = "False =two/a.txt,!two/b.txt,?two/c.txt,!two/c.txt,!two/sub/d.txt 4/1/3";
                Assert.Equal(all, Compare(dir, false, false));
                Assert.Equal(all, Compare(dir, true, false));
                // With OptErrorCode the compare stops at the first difference, b.txt, so only 2
                // files are counted.
                Assert.Equal("False =two/a.txt,!two/b.txt 2/1/1", Compare(dir, false, true));
            }
        }
    }
}
