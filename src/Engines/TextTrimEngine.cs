/*
 * Strips leading and trailing whitespace from every line, either rewriting the scanned files in
 * place or writing the result to a supplied writer. The public overloads set BaseDirectory and add
 * include patterns, then reach DoTextTrim(TextWriter), which loops over the scanner's files. Each
 * file is read with OptEncoding and passed line by line through DoTextTrim(TextReader,
 * TextWriter). In file mode the trimmed text lands in a temporary file that then replaces the
 * source.
 */
namespace Shell.NET.Core.Engines
{
    using System;
    using System.Text;
    using System.IO;
    using LR;
    using LR.IO;

    /// <summary>
    /// Cleanup lines, and remove leading and trailing spaces in all files in a directory.
    /// </summary>
    public class TextTrimEngine : ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool OptBackup;
        /// <summary>
        /// Used both to read each source file and to write its trimmed temporary copy.
        /// </summary>
        public Encoding OptEncoding = Encoding.UTF8;

        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public TextTrimEngine()
        {
        }

        // ============================================================
        // Methods
        // ============================================================
        public void DoTextTrim(TextWriter stdout, string baseDirectory, string[] files)
        {
            BaseDirectory = baseDirectory;
            // Adds to the scanner's existing patterns instead of replacing them.
            Includes.AddRange(files);
            DoTextTrim(stdout);
        }
        public void DoTextTrim(string baseDirectory, string[] files)
        {
            DoTextTrim(null, baseDirectory, files);
        }

        public void DoTextTrim(TextWriter stdout, string baseDirectory, string filePattern)
        {
            DoTextTrim(stdout, baseDirectory, new string[] { filePattern });
        }
        public void DoTextTrim(string baseDirectory, string filePattern)
        {
            DoTextTrim(baseDirectory, new string[] { filePattern });
        }


        public void DoTextTrim(TextWriter stdout, string[] files)
        {
            DoTextTrim(stdout, null, files);
        }
        public void DoTextTrim(string[] files)
        {
            // Without the cast, a bare null would match the string and TextWriter overloads
            // equally.
            DoTextTrim((TextWriter)null, files);
        }

        // default
        public void DoTextTrim()
        {
            DoTextTrim((TextWriter)null);
        }
        public void DoTextTrim(TextWriter stdout)
        {
            TextTrim(stdout);
        }

        public void DoTextTrim(TextReader reader, TextWriter writer)
        {
            string line;
            while ((line=reader.ReadLine()) != null)
            {
                // String.Trim removes whitespace at both ends. A line holding only spaces becomes
                // empty but is still written, so the line count is kept.
                line = line.Trim();
                // The format item prevents braces in the text from being parsed. Each line ends
                // with the writer's NewLine.
                writer.WriteLine("{0}", line);
            }
        }

        private void TextTrim(TextWriter stdout)
        {
            foreach(string fname in m_scanner.FileNames)
            {
                if (ScanStopped)
                    break;

                ForwardProcessingFile(fname);
                try
                {
                    TextTrim(fname, stdout);
                }
                catch (LR.IO.FileException e)
                {
                    if (!ForwardFileError(fname, e))
                        throw new ScanAbortedException(e);
                }
            }
        }

        private void TextTrim(string fname, TextWriter stdout)
        {
            // Allocated for every file, even when the output goes to stdout.
            string tmpname = Path.GetTempFileName();

            TextReader reader   = FileLib.OpenTextFileForRead(fname, OptEncoding);
            TextWriter writer   = stdout;
            try
            {
                if (stdout == null)
                    writer = FileLib.CreateTextFile(tmpname, OptEncoding);

                DoTextTrim(reader, writer);
            }
            finally
            {
                // The reader is closed before the move, since the source file is the target of
                // SafeMoveFiles; both files are released also after a failed read or write.
                reader.Close();
                if (writer != stdout)
                    writer.Close();
            }

            // A supplied writer leaves the source file untouched; only file mode moves the trimmed
            // copy into place, keeping a backup if OptBackup is set.
            if (stdout == null)
                FileLib.SafeMoveFiles(tmpname, fname, OptBackup);
            try
            {
                // A leftover temporary file is removed if possible; errors here are ignored.
                File.Delete( tmpname );
            }
            catch {}
        }
    }

}
