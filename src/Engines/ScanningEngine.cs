/*
 * Base for the scanning engines. It holds the DirectoryScanner that lists the files, exposes the
 * scanner's base directory and include and exclude patterns, and supplies the per-file plumbing
 * shared by all engines. Each subclass loop checks ScanStopped and calls ForwardProcessingFile to
 * update the current-file and count statistics and raise OnProcessingFile. It hands each
 * LR.IO.FileException to ForwardFileError to learn whether to go on. The stop flag is kept both
 * here and in the scanner.
 */
namespace Shell.NET.Core.Engines
{
    using System.Collections.Specialized;
    using System.Windows.Forms;
    using LR;
    using LR.IO;

    /// <summary>
    /// Base class for all file scanning tools with progress notification
    /// </summary>
    public class ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public event ProcessingFile OnProcessingFile
        {
            add { m_eventProcessingFile += value; }
            remove { m_eventProcessingFile -= value; }
        }
        private ProcessingFile m_eventProcessingFile;

        public event FileError OnFileError
        {
            add { m_eventFileError += value; }
            remove { m_eventFileError -= value; }
        }
        private FileError m_eventFileError;

        protected DirectoryScanner m_scanner = new DirectoryScanner();

        private bool m_stopped;

        // stats
        protected string m_statCurrentFile = "";
        protected int m_statFilesCount;
        // end

        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public ScanningEngine()
        {
        }

        // ============================================================
        // Properties
        // ============================================================
        public string BaseDirectory
        {
            get { return m_scanner.BaseDirectory; }
            set { m_scanner.BaseDirectory = value; }
        }
        public StringCollection Includes
        {
            // Returns the scanner's own collection, so patterns added here persist across runs
            // until they are removed.
            get { return m_scanner.Includes; }
        }
        public StringCollection Excludes
        {
            get { return m_scanner.Excludes; }
        }

        // stats
        public int StatTotalFiles
        {
            get { return m_statFilesCount; }
        }
        // end

        public bool ScanStopped
        {
            get { return m_stopped; }
            set 
            { 
                // The loops check this only between files, so a stop set from an event handler
                // takes effect before the next file. Nothing here sets it back to false, so a
                // reused engine needs it cleared.
                m_stopped = value;
                if (m_scanner != null)
                    m_scanner.ScanStopped = value;
            }
        }


        // ============================================================
        // Delegates used for Event Handlers
        // ============================================================
        public delegate void ProcessingFile(string fname);
        public delegate void FileError(string fname, LR.IO.FileException e, ref bool abort);


        // ============================================================
        // Methods
        // ============================================================
        public void ForwardProcessingFile(string fname)
        {
            // stats
            m_statCurrentFile = fname;
            // Incremented for every announced file, including files that later fail or are
            // skipped.
            m_statFilesCount++;
            // end

            if (m_eventProcessingFile != null)
                m_eventProcessingFile(fname);

        }
        public bool ForwardFileError(string fname, LR.IO.FileException e)
        {
            // Without a handler, or with one that leaves abort false, this returns true and the
            // caller continues with the next file.
            bool abort = false;
            if (m_eventFileError != null)
                m_eventFileError(fname, e, ref abort);
            return !abort;
        }
    }
}
