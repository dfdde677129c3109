namespace Shell.NET.Core.Engines
{
    using System;

    /// <summary>
    /// Exception raised when user abort file processing
    /// </summary>
    public class ScanAbortedException : Exception
    {
        /// <summary>
        /// Keeps only the message of the wrapped exception, not the exception itself as inner
        /// exception.
        /// </summary>
        public ScanAbortedException(Exception e):base(e.Message) {}

        public ScanAbortedException() {}
    }
}
