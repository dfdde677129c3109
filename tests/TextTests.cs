/*
 * Checks the text engines on real files: replacing a pattern in place with a backup or into a
 * writer, expanding and compressing tabs, and trimming lines. Each test asserts the exact
 * resulting text, and the writer runs also assert that the file itself is left unchanged.
 */
namespace Shell.NET.Core.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using Shell.NET.Core.Engines;
    using Xunit;

    public class TextTests
    {
        [Fact]
        public void ReplaceInPlaceKeepsBackup()
        {
            using (TempDir dir = new TempDir())
            {
                string fname = dir.Write("a.txt", "Hello world\nhello there\nnone\n");
                TextReplaceEngine replace = new TextReplaceEngine();
                replace.Pattern = "hello";
                replace.Replace = "bye";
                replace.OptIgnoreCase = true;
                replace.OptBackup = true;
                replace.OptNotifyReplace = true;
                List<string> found = new List<string>();
                replace.OnPatternFound += (f, n, l) => found.Add(dir.Relative(f) + ":" + n);
                replace.DoTextReplace(dir.Root, "*.txt");

                Assert.Equal("bye world\nbye there\nnone\n", File.ReadAllText(fname));
                Assert.Equal("Hello world\nhello there\nnone\n", File.ReadAllText(fname + ".bak"));
                Assert.Equal(new[] { "a.txt:1", "a.txt:2" }, found);
            }
        }

        [Fact]
        public void ReplaceMultilineRegexToWriter()
        {
            using (TempDir dir = new TempDir())
            {
                string fname = dir.Write("a.md", "one\nTWO\nthree\n");
                TextReplaceEngine replace = new TextReplaceEngine();
                // The match spans the break between TWO and three: ignore case lets o match O, and
                // the expected output shows the dot taking the newline, so O, newline and t become
                // a single dash.
                replace.Pattern = "o$.^t";
                replace.Replace = "-";
                replace.OptRegex = true;
                replace.OptMultiline = true;
                replace.OptIgnoreCase = true;
                StringWriter writer = new StringWriter();
                replace.DoTextReplace(writer, dir.Root, "a.md");

                Assert.Equal("one\nTW-hree\n\n", writer.ToString());
                Assert.Equal("one\nTWO\nthree\n", File.ReadAllText(fname));
            }
        }

        [Fact]
        public void TabsExpandInPlaceAndCompressToWriter()
        {
            using (TempDir dir = new TempDir())
            {
                // With tab size 4 the first tab fills columns 0 to 3, and the second, after x at
                // column 4, needs only 3 spaces to reach column 8.
                string fname = dir.Write("a.txt", "\tx\tyz a\n");
                TextTabsEngine expand = new TextTabsEngine();
                expand.TabSize = 4;
                expand.DoTextTabs(dir.Root, "a.txt");
                Assert.Equal("    x   yz a\n", File.ReadAllText(fname));

                TextTabsEngine compress = new TextTabsEngine();
                compress.TabSize = 4;
                // Compressing the expanded file restores both tabs, while the single space before
                // a stays a space.
                compress.OptCompress = true;
                StringWriter writer = new StringWriter();
                compress.DoTextTabs(writer, dir.Root, "a.txt");
                Assert.Equal("\tx\tyz a\n", writer.ToString());
            }
        }

        [Fact]
        public void TrimInPlace()
        {
            using (TempDir dir = new TempDir())
            {
                // Leading and trailing spaces and tabs go from each line and inner spaces stay;
                // the blank line stays as an empty one, and no .bak is written without OptBackup.
                string fname = dir.Write("a.txt", "  a b \t\n \n\tc\n");
                TextTrimEngine trim = new TextTrimEngine();
                trim.DoTextTrim(dir.Root, "*.txt");
                Assert.Equal("a b\n\nc\n", File.ReadAllText(fname));
                Assert.False(File.Exists(fname + ".bak"));
            }
        }
    }
}
