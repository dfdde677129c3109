/*
 * Updates the access and write times of each scanned file to OptRefdate and, when OptCreate is
 * set, first creates files that do not exist. The parameterless DoTouch walks the scanner's files
 * with the usual stop check, progress notice and error routing, and calls DoTouch(string) for
 * each. That method raises OnFileCreated before creating a file and OnFileTouched before changing
 * its times.
 */
namespace Shell.NET.Core.Engines
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using LR;
    using LR.IO;

    /// <summary>
    /// Eatch processed file with the name, if the file does not exists
    /// create it, and update the access and modification date with
    /// the current date (or the date passed as parameter)
    /// </summary>
    public class TouchEngine : ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool OptCreate = false;
        /// <summary>
        /// Evaluated once, when the engine is constructed. Without an explicit date, every touch
        /// uses the construction time rather than the moment of the touch.
        /// </summary>
        public DateTime OptRefdate = DateTime.Now;

        public event FileCreated OnFileCreated
        {
            add { m_eventFileCreated += value; }
            remove { m_eventFileCreated -= value; }
        }
        public event FileTouched OnFileTouched
        {
            add { m_eventFileTouched += value; }
            remove { m_eventFileTouched -= value; }
        }
        private FileCreated m_eventFileCreated;
        private FileTouched m_eventFileTouched;

        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public TouchEngine()
        {
        }

        // ============================================================
        // Delegates used for Event Handlers
        // ============================================================
        public delegate void FileCreated(string name);
        public delegate void FileTouched(string name, DateTime from, DateTime to);


        // ============================================================
        // Methods
        // ============================================================
        public void DoTouch()
        {
            foreach(string fname in m_scanner.FileNames)
            {
                if (ScanStopped)
                    break;

                ForwardProcessingFile(fname);
                try
                {
                    DoTouch(fname);
                }
                catch (LR.IO.FileException e)
                {
                    if (!ForwardFileError(fname, e))
                        throw new ScanAbortedException(e);
                }
            }
        }
        public void DoTouch(string fname)
        {
            if (!File.Exists(fname))
            {
                // Missing files are skipped silently unless OptCreate is set.
                if (!OptCreate)
                    return;

                // OnFileCreated fires before the file exists, so a handler that inspects the path
                // finds nothing yet.
                if (m_eventFileCreated != null)
                    m_eventFileCreated(fname);

                // Closing the stream that File.Create returns releases the handle, so the times
                // can be set right after.
                File.Create(fname).Close();
            }
            // OnFileTouched receives the previous last-access time and the date about to be
            // written.
            FileInfo info = new FileInfo(fname);
            // progress notify
            if (m_eventFileTouched != null)
                m_eventFileTouched(fname, info.LastAccessTime, OptRefdate);

            // Access and write times both get the same value.
            info.LastAccessTime = OptRefdate;
            info.LastWriteTime  = OptRefdate;
            info.Refresh();
        }

    }

}
