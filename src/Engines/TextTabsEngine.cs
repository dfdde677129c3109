/*
 * Converts tabs to spaces, or spaces to tabs, either rewriting the scanned files in place or
 * streaming the result to a supplied writer. The overloads fill BaseDirectory and Includes and
 * funnel into DoTextTabs(TextWriter), which walks the scanner's files. For each file,
 * DoTextTabs(TextReader, TextWriter) converts every line using TabSize. A null writer means
 * in-place rewriting through a temporary file, with an optional backup.
 */
namespace Shell.NET.Core.Engines
{
    using System.Text;
    using System.IO;
    using LR;
    using LR.IO;

    /// <summary>
    /// Expand tabs to spaces, or compress spaces to tabs, in all files in a directory.
    /// </summary>
    public class TextTabsEngine : ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool OptExpand;
        public bool OptCompress;
        public bool OptBackup;
        /// <summary>
        /// Passed unchanged to the TextUtil conversions; it is 0 unless the caller sets it.
        /// </summary>
        public int TabSize;
        public Encoding OptEncoding = Encoding.UTF8;

        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public TextTabsEngine()
        {
        }

        // ============================================================
        // Methods
        // ============================================================
        public void DoTextTabs(TextWriter stdout, string baseDirectory, string[] files)
        {
            BaseDirectory = baseDirectory;
            // Appends to Includes, so patterns from earlier calls remain in effect.
            Includes.AddRange(files);
            DoTextTabs(stdout);
        }
        public void DoTextTabs(string baseDirectory, string[] files)
        {
            DoTextTabs(null, baseDirectory, files);
        }

        public void DoTextTabs(TextWriter stdout, string baseDirectory, string filePattern)
        {
            DoTextTabs(stdout, baseDirectory, new string[] { filePattern });
        }
        public void DoTextTabs(string baseDirectory, string filePattern)
        {
            DoTextTabs(baseDirectory, new string[] { filePattern });
        }


        public void DoTextTabs(TextWriter stdout, string[] files)
        {
            DoTextTabs(stdout, null, files);
        }
        public void DoTextTabs(string[] files)
        {
            // The cast selects the TextWriter overload. A plain null would also fit the string
            // overload, and the call would not compile.
            DoTextTabs((TextWriter)null, files);
        }

        // default
        public void DoTextTabs()
        {
            DoTextTabs((TextWriter)null);
        }
        public void DoTextTabs(TextWriter stdout)
        {
            TextTabs(stdout);
        }

        public void DoTextTabs(TextReader reader, TextWriter writer)
        {
            string line;
            while ((line=reader.ReadLine()) != null)
            {
                // Expansion is the default. Spaces become tabs only when OptCompress is set and
                // OptExpand is not.
                if (OptExpand || !OptCompress)
                    line = TextUtil.TabsToSpaces(line, TabSize);
                else
                    line = TextUtil.SpacesToTabs(line, TabSize);

                // Writing through a format item keeps braces in the line from being read as
                // placeholders. Line endings come out as the writer's NewLine, whatever the source
                // used.
                writer.WriteLine("{0}", line);
            }
        }

        private void TextTabs(TextWriter stdout)
        {
            foreach(string fname in m_scanner.FileNames)
            {
                if (ScanStopped)
                    break;

                ForwardProcessingFile(fname);
                try
                {
                    TextTabs(fname, stdout);
                }
                catch (LR.IO.FileException e)
                {
                    if (!ForwardFileError(fname, e))
                        throw new ScanAbortedException(e);
                }
            }
        }

        private void TextTabs(string fname, TextWriter stdout)
        {
            // The temp file is created even when output goes to stdout, and it is deleted at the
            // end in either case.
            string tmpname = Path.GetTempFileName();

            TextReader reader   = FileLib.OpenTextFileForRead(fname, OptEncoding);
            TextWriter writer   = stdout;
            try
            {
                if (stdout == null)
                    writer = FileLib.CreateTextFile(tmpname, OptEncoding);

                DoTextTabs(reader, writer);
            }
            finally
            {
                // Both files are released also after a failed read or write.
                reader.Close();
                if (writer != stdout)
                    writer.Close();
            }
            // Only in file mode, and only after both streams are closed, is the temp file moved
            // over the source, with OptBackup passed on.
            if (stdout == null)
                FileLib.SafeMoveFiles(tmpname, fname, OptBackup);
            try
            {
                // Failures while deleting the temp file are swallowed, so cleanup never turns into
                // an error for the file.
                File.Delete( tmpname );
            }
            catch {}
        }
    }

}
