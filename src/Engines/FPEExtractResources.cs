/*
 * Stands in for a copy step by opening each source file with a ResourceBrowser, collecting the
 * icons and images it finds, and saving each one as a numbered .ico or .png file. ProcessFile
 * derives a target path and hands it to CopyFile. CopyFile subscribes OnBrowsedResourceFound,
 * which fills the shared m_resources list during Browse, and then writes the list out. Events let
 * a caller watch each stage or veto nothing but observe, and three counters record files with
 * resources, resources found and resources saved.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using LR;
using LR.IO;
using LR.Win32;
using LR.Drawing;
using LR.Tools.ResBrowsing;
using System.Collections;

#endregion

namespace Shell.NET.Core.Engines
{
	public class FPEExtractResources : FPECopy
	{
		public delegate void NoBrowserEventHandler(string fname);
		public event NoBrowserEventHandler	NoBrowser;

		public delegate void BrowsingEventHandler(string fname, ResourceBrowser browser);
		public event BrowsingEventHandler Browsing;

		public delegate void BrowsingCompletedEventHandler(string fname, ResourceBrowser browser, int count);
		public event BrowsingCompletedEventHandler BrowsingCompleted;

		public delegate void SaveResourceEventHandler(string resfile, string fname, object resource);
		public event SaveResourceEventHandler SaveResource;

		/// <summary>
		/// Filled by OnBrowsedResourceFound during a Browse call and cleared before the next one,
		/// so it holds only the current source's resources.
		/// </summary>
		private ArrayList m_resources = new ArrayList();
		/// <summary>
		/// Not reset in this class, so with OptSingleOutputDir the numbers keep rising across every
		/// file this engine handles.
		/// </summary>
		private long	  m_seq = 1;

		public int StatTotalResFiles
		{
			get { return m_statFiles; }
		}

		public int StatTotalResFound
		{
			get { return m_statResFound; }
		}

		public int StatTotalResExported
		{
			get { return m_statResExported; }
		}

		/// <summary>
		/// Counts only source files that yielded at least one resource.
		/// </summary>
		private int m_statFiles;
		private int m_statResFound;
		private int m_statResExported;

		/////////////////////////////////////////////////////////////////////////////

		public FPEExtractResources()
		{
		}

		protected virtual void OnNoBrowser(string fname)
		{
			if (NoBrowser != null)
				NoBrowser(fname);
		}

		protected virtual void OnBrowsing(string fname, ResourceBrowser browser)
		{
			if (Browsing != null)
				Browsing(fname, browser);
		}

		protected virtual void OnBrowsingCompleted(string fname, ResourceBrowser browser, int count)
		{
			if (BrowsingCompleted != null)
				BrowsingCompleted(fname, browser, count);
		}

		protected virtual void OnSaveResource(string resfile, string fname, object resource)
		{
			if (SaveResource != null)
				SaveResource(resfile, fname, resource);
		}

		/////////////////////////////////////////////////////////////////////////////
		// FPECopy Overridables

		protected override void ProcessFile(string fname)
		{
			string dst = GetTargetName(fname, false);
			CopyFile(fname, dst);
		}

		protected override void CopyFile(string src, string dst)
		{
			ResourceBrowser browser = ResourceBrowser.GetInstance(src);
			if (browser == null)
			{
				OnNoBrowser(src);
				return;
			}

			// The handler is attached before Browse so that every found entry reaches m_resources.
			browser.BrowseEmbedded = true;
			browser.ResourceFound += new ResourceBrowser.ResourceFoundEventHandler(OnBrowsedResourceFound);

			m_resources.Clear();

			OnBrowsing(src, browser);
			browser.Browse(src);

			OnBrowsingCompleted(src, browser, m_resources.Count);

			if (m_resources.Count > 0)
				m_statFiles++;

			// j runs from 1 to keep the per-file names 1-based; for example the third resource of
			// a file is written as "3.png" or "3.ico" inside dst, which is used as a directory.
			for(int j = 1; j <= m_resources.Count; j++)
			{
				object resource = m_resources[j-1];
				if (resource != null)
				{
					IconImage ii = resource as IconImage;
					Image	  im = resource as Image;

					m_statResFound++;

					string fn = null;
					string dn = null;
					// Only IconImage and Image values reach the list, so an IconImage is saved as
					// .ico and any other image as .png.
					string ext = ".ico";

					if (ii != null)
						ext = ".ico";
					else if (im != null)
						ext = ".png";

					// With a single output directory every resource goes straight into OptDest
					// under the running sequence number, so names from different sources never
					// clash.
					if (OptSingleOutputDir)
					{
						fn = m_seq.ToString(CultureInfo.InvariantCulture) + ext;
						dn = Path.Combine(OptDest, fn);
						m_seq++;
					}
					else
					{
						fn = j.ToString(CultureInfo.InvariantCulture) + ext;
						dn = Path.Combine(dst, fn);
					}

					// Raised before CanWrite is checked, so it fires even for a resource that ends
					// up not written.
					OnSaveResource(src, dn, resource);

					if (CanWrite(dn))
					{
						try
						{
							FileLib.CheckFileDir(dn);
							if (ii != null)
								ii.Save(dn);
							else if (im != null)
								im.Save(dn);

							// Counted only when the save returns; a failed save is dropped without
							// stopping the loop.
							m_statResExported++;
						}
						catch(Exception)
						{
							// ignored to save time (errorneous save can be re-tried)
						}
					}
				}
			}
		}

		private void OnBrowsedResourceFound(ResourceBrowser browser, string name, int level, ResourceBrowserEntry entry)
		{
			// Entries lacking a type or value are skipped, and any value that is neither an
			// IconImage nor an Image is ignored.
			if (entry == null || (entry.Type == null) || (entry.Value == null))
				return;

			IconImage ii = entry.Value as IconImage;
			if (ii != null)
			{
				m_resources.Add(ii);
			}
			else
			{
				Image im = entry.Value as Image;
				if (im != null)
					m_resources.Add(im);
			}
		}

	}
}
