/*
 * Runs every file listed by the inherited scanner through a per-file step that subclasses supply
 * in ProcessFile. DoFileProcessing walks the list: it announces each file, honours ScanStopped and
 * passes each LR.IO.FileException to the error handler. DoProcessFile does the per-file work: the
 * existence check, the optional OnConfirm question, the ProcessFile call and the OnDone notice.
 * m_statFilesProcessed counts the files that got through all of it.
 */
namespace Shell.NET.Core.Engines
{
    using System.IO;
    using System.Security;
    using LR;
    using LR.IO;

    /// <summary>
    /// Build a list of files from the arguments, the user can specify to Include or Exclude
    /// explicitely some files given a wild card pattern list (include and exclude list)
    /// and process those files one by one.
    /// </summary>
    public abstract class FPEngine : ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool OptConfirm = true;

        public event Done    OnDone
        {
            add { m_eventDone += value; }
            remove { m_eventDone -= value; }
        }
        public event Confirm OnConfirm
        {
            add { m_eventConfirm += value; }
            remove { m_eventConfirm -= value; }
        }
        private Done    m_eventDone;
        private Confirm m_eventConfirm;

        // ============================================================
        // Delegates used for Event Handlers
        // ============================================================
        public delegate void Done(string name);
        public delegate void Confirm(string name, ref bool confirmed);


        // stats
        protected int m_statFilesProcessed;

        public int StatTotalProcessed
        {
            get { return m_statFilesProcessed; }
        }
        // end

        public FPEngine()
        {
        }
        public virtual void DoFileProcessing()
        {
            // Only the processed counter is reset here; the inherited StatTotalFiles keeps growing
            // across runs.
            m_statFilesProcessed = 0;
            foreach(string fname in m_scanner.FileNames)
            {
                if (ScanStopped)
                    break;

                ForwardProcessingFile(fname);
                try
                {
                    DoProcessFile(fname);
                }
                catch (LR.IO.FileException e)
                {
                    // A handler that sets abort turns the error into a ScanAbortedException and
                    // ends the run. Otherwise the loop moves on to the next file.
                    if (!ForwardFileError(fname, e))
                        throw new ScanAbortedException(e);
                }
            }
        }

        protected abstract void ProcessFile(string fname);

        public void DoProcessFile(string fname)
        {
            // Files that disappeared after listing are skipped silently: they are not counted and
            // raise no OnDone.
            if (!File.Exists(fname)) return;

            // With OptConfirm on (the default) and a handler attached, the file is processed only
            // if the handler sets confirmed to true.
            if (OptConfirm && m_eventConfirm != null)
            {
                bool confirmed = false;
                m_eventConfirm(fname, ref confirmed);
                if (!confirmed) return;
            }

            ProcessFile(fname);

            // Counted once ProcessFile returns, whether or not the subclass actually wrote
            // anything. A file is not counted if ProcessFile throws.
            m_statFilesProcessed++;
            if (m_eventDone != null)
                m_eventDone(fname);
        }


    }
}
