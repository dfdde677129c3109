/*
 * Searches text files for a literal string or a regular expression and reports hits through
 * events. What the return value means depends on the options. The Pattern setter compiles m_regex,
 * which DoGrep(TextReader, string) applies line by line. The parameterless DoGrep opens each
 * scanned file with OptEncoding, runs that per-reader search and sums the results; the other
 * overloads only fill BaseDirectory and Includes first. Pattern must be assigned before any
 * search, and after OptRegex and OptIgnoreCase, because both are read only at that moment.
 */
namespace Shell.NET.Core.Engines
{
    using System.Text;
    using System.IO;
    using System.Text.RegularExpressions;
    using LR;
    using LR.IO;

    /// <summary>
    /// Search for a pattern in a set of files
    /// </summary>
    public class GrepEngine : ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool OptLineno;
        public bool OptReverse;
        public bool OptFileMode;
        public bool OptCountMode;
        public bool OptErrCode;
        public bool OptFirstOnly;
        public bool OptRegex;
        public bool OptIgnoreCase;
        public Encoding OptEncoding = Encoding.UTF8;
        public event FileMatch OnFileMatch
        {
            add { m_eventFileMatch += value; }
            remove { m_eventFileMatch -= value; }
        }
        public event LineMatch OnLineMatch
        {
            add { m_eventLineMatch += value; }
            remove { m_eventLineMatch -= value; }
        }
        public event FileCount OnFileCount
        {
            add { m_eventFileCount += value; }
            remove { m_eventFileCount -= value; }
        }
        private FileMatch m_eventFileMatch;
        private LineMatch m_eventLineMatch;
        private FileCount m_eventFileCount;
        private Regex m_regex;
        public string Pattern
        {
            set
            {
                // The options are captured now. Changing OptIgnoreCase or OptRegex later has no
                // effect until Pattern is set again.
                RegexOptions options = RegexOptions.Compiled;
                if (OptIgnoreCase)
                    options |= RegexOptions.IgnoreCase;

                if (OptRegex)
                    m_regex = new Regex(value, options);
                else
                    m_regex = new Regex(Regex.Escape(value), options);
            }
        }

        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public GrepEngine()
        {
        }

        // ============================================================
        // Delegates used for Event Handlers
        // ============================================================
        public delegate void FileMatch(string fname);
        public delegate void LineMatch(string fname, int lineno, string line);
        public delegate void FileCount(string fname, int count);




        // ============================================================
        // Methods
        // ============================================================
        /// <summary>
        /// Search Pattern in BaseDirectory location, with filter pattern Includes and not Excludes
        /// </summary>
        public int DoGrep()
        {
            int count = 0;
            foreach(string fname in m_scanner.FileNames)
            {
                if (ScanStopped)
                    break;

                ForwardProcessingFile(fname);
                try
                {
                    StreamReader reader = FileLib.OpenTextFileForRead(fname, OptEncoding);
                    // The reader is closed even when the search throws, before the catch below
                    // decides whether to continue.
                    try     {  count += DoGrep(reader, fname);  }
                    finally {  reader.Close();  }
                }
                catch (LR.IO.FileException e)
                {
                    if (!ForwardFileError(fname, e))
                        throw new ScanAbortedException(e);
                }
            }
            // Sum of the per-file results. For files with 2, 0 and 5 selected lines this is 7
            // normally, but 2 in file or error-code mode, where each file contributes at most 1.
            return count;
        }
        public int DoGrep(string baseDirectory, string[] files)
        {
            BaseDirectory = baseDirectory;
            // Appends to the existing Includes, so patterns from earlier calls on the same engine
            // stay in effect.
            Includes.AddRange(files);
            return DoGrep();
        }
        public int DoGrep(string baseDirectory, string filePattern)
        {
            return DoGrep(baseDirectory, new string[] { filePattern });
        }
        public int DoGrep(string[] files)
        {
            // Passes a null base directory, which replaces any BaseDirectory set earlier.
            return DoGrep(null, files);
        }

        /// <summary>
        /// Search for the pattern in the lines of a reader. returns the number of lines matching.
        /// </summary>
        public int DoGrep(TextReader reader, string filename)
        {
            int lineno = 0;
            int match  = 0;

            string line;
            while ((line=reader.ReadLine()) != null)
            {
                lineno++;

                Match m = m_regex.Match(line);
                // A line is selected when it matches, or, with OptReverse, when it does not match.
                if (m.Success && !OptReverse 
                    || (!m.Success && OptReverse))
                {
                    // File and error-code modes stop at the first selected line and return 1. Only
                    // file mode raises OnFileMatch, so error-code mode raises no event at all.
                    if (OptFileMode || OptErrCode)
                    {
                        if (!OptErrCode && m_eventFileMatch != null)
                            m_eventFileMatch(filename);

                        return 1;
                    }
                    else
                    {
                        match++;
                        if (!OptCountMode && !OptErrCode && m_eventLineMatch != null)
                            m_eventLineMatch(filename, lineno, line);

                        // First-only mode returns 1 right after the first selected line, so
                        // OnFileCount is never raised in that mode.
                        if (OptFirstOnly)
                            return 1;
                    }
                }
            }

            // Reached only when no early return happened. In count mode the per-file total goes to
            // OnFileCount instead of per-line events.
            if (OptCountMode && !OptErrCode && m_eventFileCount != null)
                m_eventFileCount(filename, match);

            return match;
        }
    }
}
