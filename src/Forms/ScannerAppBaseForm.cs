/*
 * Provides a form that runs a scan on a separate thread while keeping its controls on the window's
 * thread. A Search click sets Scanning and starts the thread; the thread swaps the Stop button
 * into the Search button's place, saves the config and starts the timer, runs the virtual Scan,
 * and then restores the controls. ScanStopped is shared with the engine, so a Stop click or a
 * refused file error reaches the engine's loops.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using LR;
using LR.App;
using LR.IO;
using LR.Drawing;
using LR.Windows.Forms;
using LR.Windows.Forms.Specialized;
using LR.Shared;
using Shell.NET.Core.Engines;

#endregion

namespace Shell.NET.Core.Forms
{
	public partial class ScannerAppBaseForm : FormWithToolTip
	{
		private bool m_scanning;
		private bool m_stopped;
		/// <summary>
		/// Must be set before SetupEngine is called; each call to SetupEngine adds another pair of
		/// handlers.
		/// </summary>
		protected ScanningEngine  m_engine;

		protected ResultList      m_listResults;
		protected EnhTabControl   m_tabHeader;
		protected EnhTabPage      m_tabMain;
		protected EnhTabPage      m_tabOptions;
		protected Label           m_lblCurrentFile;
		private   ProcessingStatus m_timer;
		protected Panel           m_pnlOptionsFooter;
		protected Panel           m_pnlMainFooter;
		protected Panel           m_pnlStartStop;
		protected StopButton      m_btnStop;
		protected ActionButton    m_btnSearch;
		protected IntlEFI         m_selnCulture;
		private System.Windows.Forms.Panel m_panelStatus;
		private System.Windows.Forms.Panel m_pnlVisualStatus;

		public bool Scanning
		{
			get {  return m_scanning;   }
			set {  m_scanning = value;  }
		}

		/// <summary>
		/// The setter copies the value into the engine so that its scanning loops see a stop
		/// request.
		/// </summary>
		public bool ScanStopped
		{
			get {  return m_stopped;  }
			set
			{
				m_stopped = value;
				if (m_engine != null)
					m_engine.ScanStopped = value;
			}
		}

		public ScannerAppBaseForm() : this(null, null) { }
		public ScannerAppBaseForm(AppConfig config, CmdLineApp app) : base(config, app)
		{
			InitializeComponent();
			LR.Shared.Localizer.AddCompiledResourceManager("Shell.NET.Properties.Resources");
			ShowInTaskbar = true;
		}

		/////////////////////////////////////////////////////////////////////////////
		// Events Overrides

		protected override void OnLoad(EventArgs e)
		{
			m_btnStop.Visible = false;
			base.OnLoad (e);
		}

		/////////////////////////////////////////////////////////////////////////////
		// Protected Members

		protected virtual void SetupEngine()
		{
			m_engine.OnProcessingFile += new ScanningEngine.ProcessingFile(OnProcessingFile);
			m_engine.OnFileError += new ScanningEngine.FileError(OnFileError);
		}

		protected virtual void Scan()
		{
		}

		protected virtual void OnProcessingFile(string fname)
		{
			// The engine reports from the scan thread; the label is set on the window's thread.
			OnWindowThread(delegate { m_lblCurrentFile.Text = fname; });
		}

		/// <summary>
		/// If the user declines to continue, both the whole scan is stopped and the engine is told
		/// to abort.
		/// </summary>
		protected virtual void OnFileError(string fname, FileException e, ref bool abort)
		{
			if (!MsgBox.QryContinue(e))
			{
				ScanStopped = true;
				abort = true;
			}
		}

		/// <summary>
		/// Runs a change of the controls on the window's thread, which created them; once the
		/// window is closed nothing shows them, and the change runs where it is.
		/// </summary>
		protected void OnWindowThread(MethodInvoker change)
		{
			if (IsHandleCreated)
				Invoke(change);
			else
				change();
		}

		/////////////////////////////////////////////////////////////////////////////
		// Events

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
            // Scanning is set here on the window's thread before the thread starts, so a second
            // click while a scan runs is ignored; it is cleared only when the scan thread
            // finishes.
            if (Scanning)
				return;
			Scanning = true;

			Thread t = new Thread(new ThreadStart(ScanThreadCallback));
			t.Start();
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			if (!Scanning)
				return;
		
			ScanStopped = true;
		}

		private void ScanThreadCallback()
		{
			// Reapplies the localizer's current culture on the new scan thread.
			LR.Shared.Localizer.SetCulture(LR.Shared.Localizer.Culture.Name);
			ScanStopped = false;
			// Invoke waits for this setup to finish, so the buttons and timer are in place before
			// Scan begins.
			OnWindowThread(delegate
			{
				m_btnStop.Visible     = true;
				m_btnStop.Location    = m_btnSearch.Location;
				m_btnStop.Size        = m_btnSearch.Size;
				m_btnSearch.Visible   = false;
				Cursor = Cursors.WaitCursor;

				if (m_config != null)
					SaveConfig();

				m_timer.Start();
			});
			try
			{
				Scan();
			}
			catch (ScanAbortedException)
			{
			}
			catch (Exception e)
			{
				MsgBox.Error(e);
			}
			
			OnWindowThread(delegate
			{
				m_timer.Stop();
				m_btnSearch.Visible = true;
				m_btnStop.Visible  = false;
				Scanning = false;
				// Clears the current-file label at the end of the scan.
				OnProcessingFile("");
				Cursor = Cursors.Default;
			});
		}

		private void m_tabHeader_DoubleClick(object sender, System.EventArgs e)
		{
			About();
		}

		private void m_tabHeader_MouseUp(object sender, MouseEventArgs e)
		{
			// A right click on the header opens the About box, the same as a double click.
			if (e.Button == MouseButtons.Right)
				m_tabHeader_DoubleClick(null, null);
		}
	}
}
