/*
 * Tests the file engines against real files in a TempDir: copy, copy into one flat folder, copy
 * that only raises events, move, delete or recycle, and resource extraction. Each test writes a
 * small tree under src, runs DoFileProcessing, and then checks the files left on disk, the events
 * raised and the Stat counters. Engine<T> gives every engine derived from FPECopy the same source,
 * include pattern and destination, and Delete does the same for FPEDelete.
 */
namespace Shell.NET.Core.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using Shell.NET.Core.Engines;
    using Xunit;

    public class FileTests
    {
        private static T Engine<T>(TempDir dir, string dest) where T : FPECopy, new()
        {
            T engine = new T();
            engine.BaseDirectory = dir["src"];
            engine.Includes.Add("**/*");
            engine.OptDest = dir[dest];
            return engine;
        }

        [Fact]
        public void CopyKeepsTreeAndAsks()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("src/a.txt", "A");
                dir.Write("src/skip.txt", "S");
                dir.Write("src/sub/b.txt", "B");
                FPECopy copy = Engine<FPECopy>(dir, "dest");
                // Only skip.txt is refused, so it is neither copied nor counted. Done then lists
                // a.txt before sub/b.txt, and StatTotalProcessed is 2, not 3.
                copy.OnConfirm += (string f, ref bool confirmed) => confirmed = !f.EndsWith("skip.txt");
                List<string> done = new List<string>();
                copy.OnDone += f => done.Add(dir.Relative(f));
                copy.DoFileProcessing();

                Assert.Equal(new[] { "src/a.txt", "src/sub/b.txt" }, done);
                Assert.Equal(2, copy.StatTotalProcessed);
                Assert.Equal("B", File.ReadAllText(dir["dest/sub/b.txt"]));
                Assert.False(File.Exists(dir["dest/skip.txt"]));

                // The second run finds dest/a.txt already present. OnOverwrite answers no, so the
                // old content "A" stays even though the source now holds "A2".
                dir.Write("src/a.txt", "A2");
                FPECopy declined = Engine<FPECopy>(dir, "dest");
                declined.OnOverwrite += (string f, ref bool confirmed) => confirmed = false;
                declined.DoFileProcessing();
                Assert.Equal("A", File.ReadAllText(dir["dest/a.txt"]));

                // The target is made read-only. The test expects an accepted overwrite to replace
                // it anyway.
                File.SetAttributes(dir["dest/a.txt"], FileAttributes.ReadOnly);
                FPECopy overwrite = Engine<FPECopy>(dir, "dest");
                overwrite.OnOverwrite += (string f, ref bool confirmed) => confirmed = true;
                overwrite.DoFileProcessing();
                Assert.Equal("A2", File.ReadAllText(dir["dest/a.txt"]));
            }
        }

        [Fact]
        public void CopyIntoOneFolderBySequence()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("src/a.txt", "A");
                dir.Write("src/sub/b.log", "B");
                FPECopy copy = Engine<FPECopy>(dir, "flat");
                // With a single output folder, files are named by their order plus their own
                // extension. So a.txt becomes 1.txt and sub/b.log becomes 2.log, and the content
                // check confirms that 2.log came from b.log.
                copy.OptSingleOutputDir = true;
                copy.DoFileProcessing();
                Assert.Equal(new[] { "1.txt", "2.log" }, Directory.GetFiles(dir["flat"]).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal("B", File.ReadAllText(dir["flat/2.log"]));
            }
        }

        [Fact]
        public void CopyEventsWriteNothing()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("src/sub/a.txt", "A");
                FPECopyEv copy = Engine<FPECopyEv>(dir, "dest");
                List<string> copies = new List<string>();
                // FPECopyEv reports each source and destination, with the sub folder kept in the
                // destination name, but it writes no file.
                copy.OnCopyFile += (src, dst) => copies.Add(dir.Relative(src) + ">" + dir.Relative(dst));
                copy.DoFileProcessing();
                Assert.Equal(new[] { "src/sub/a.txt>dest/sub/a.txt" }, copies);
                Assert.False(File.Exists(dir["dest/sub/a.txt"]));
            }
        }

        [Fact]
        public void MoveKeepsTreeAndOverwrites()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("src/sub/a.txt", "A");
                // The destination already holds an older file, and no OnOverwrite handler is
                // attached. The move is expected to replace that file and remove the source.
                dir.Write("dest/sub/a.txt", "old");
                FPEMove move = Engine<FPEMove>(dir, "dest");
                move.DoFileProcessing();
                Assert.Equal("A", File.ReadAllText(dir["dest/sub/a.txt"]));
                Assert.False(File.Exists(dir["src/sub/a.txt"]));
            }
        }

        /// <summary>
        /// The pattern "*" covers only files directly in src. The engine has already run when it is
        /// returned, so callers read only its counters.
        /// </summary>
        private static FPEDelete Delete(TempDir dir, bool recycle, bool noReadOnly)
        {
            FPEDelete delete = new FPEDelete();
            delete.OptRecycle = recycle;
            delete.OptNoReadOnly = noReadOnly;
            delete.BaseDirectory = dir["src"];
            delete.Includes.Add("*");
            delete.DoFileProcessing();
            return delete;
        }

        [Fact]
        public void DeleteOrRecycle()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("src/a.txt", "A");
                dir.Write("src/ro.txt", "R");
                File.SetAttributes(dir["src/ro.txt"], FileAttributes.ReadOnly);
                // With OptNoReadOnly set, the read-only ro.txt is left in place, so only a.txt is
                // deleted.
                FPEDelete delete = Delete(dir, false, true);
                Assert.Equal(1, delete.StatTotalDeleted);
                Assert.False(File.Exists(dir["src/a.txt"]));
                Assert.True(File.Exists(dir["src/ro.txt"]));

                dir.Write("src/a.txt", "A2");
                // XDG_DATA_HOME points the trash into the temporary folder. The trash already
                // holds an a.txt ("Old"), so the recycled a.txt must take another free name and
                // not replace it.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir["data"]);
                dir.Write("data/Trash/files/a.txt", "Old");
                // Read-only files are no longer spared, so both a.txt and ro.txt are recycled.
                // Counting the earlier file, the trash then holds three files: A2, Old and R.
                FPEDelete recycle = Delete(dir, true, false);
                Assert.Equal(2, recycle.StatTotalRecycled);
                Assert.Empty(Directory.GetFiles(dir["src"]));
                Assert.Equal(new[] { "A2", "Old", "R" },
                    Directory.GetFiles(dir["data/Trash/files"]).Select(File.ReadAllText).OrderBy(t => t));
            }
        }

        [Fact]
        public void ExtractResourcesSavesIconsAndImages()
        {
            using (TempDir dir = new TempDir())
            {
                Directory.CreateDirectory(dir["src"]);
                using (ResXResourceWriter writer = new ResXResourceWriter(dir["src/app.resx"]))
                {
                    // Three resources are written: an icon, a bitmap and a string. Only the first
                    // two are expected to be found and exported, as an .ico and a .png file, into
                    // a folder named after app.resx.
                    writer.AddResource("icon", SystemIcons.Application);
                    writer.AddResource("image", new Bitmap(8, 8));
                    writer.AddResource("text", "hello");
                }
                dir.Write("src/readme.txt", "x");
                FPEExtractResources extract = Engine<FPEExtractResources>(dir, "out");
                List<string> noBrowser = new List<string>();
                extract.NoBrowser += f => noBrowser.Add(dir.Relative(f));
                extract.DoFileProcessing();

                Assert.Equal(new[] { ".ico", ".png" },
                    Directory.GetFiles(dir["out/app.resx"]).Select(Path.GetExtension).OrderBy(e => e));
                // readme.txt has no resource browser, so it raises NoBrowser and is not counted in
                // StatTotalResFiles, which is 1.
                Assert.Equal(new[] { "src/readme.txt" }, noBrowser);
                Assert.Equal(1, extract.StatTotalResFiles);
                Assert.Equal(2, extract.StatTotalResFound);
                Assert.Equal(2, extract.StatTotalResExported);
            }
        }
    }
}
