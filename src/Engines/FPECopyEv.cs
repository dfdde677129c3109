using System;
using LR;
using LR.IO;

namespace Shell.NET.Core.Engines
{
	/// <summary>
	/// Copy engine that reports each copy through an event instead of copying the file.
	/// </summary>
	public class FPECopyEv : FPECopy
	{
		private EventHandler m_eventCopyFile;
        public event EventHandler OnCopyFile
        {
            add { m_eventCopyFile += value; }
            remove { m_eventCopyFile -= value; }
        }

        public delegate void EventHandler(string src, string dst);

        /// <summary>
        /// Only raises the event; nothing is written, though target directories may already have
        /// been created while the name was built.
        /// </summary>
        protected override void CopyFile(string src, string dst)
        {
            if (m_eventCopyFile != null)
                m_eventCopyFile(src, dst);
        }

        public FPECopyEv()
		{
		}
	}
}
