/*
 * Replaces a literal or regular-expression pattern in each file the scanner yields, writing the
 * result either to a supplied TextWriter or back over the file. The DoTextReplace overloads set
 * the base directory and include patterns, then walk the scanner's file names, reporting each file
 * and passing file errors to the base class, which decides whether the scan aborts. Per file, the
 * regex is built once and reused, the text is rewritten line by line or as one block, and without
 * a writer the output goes to a temporary file that then replaces the original.
 */
#region Using directives

using System;
using System.IO;
using System.Text;
using LR;
using LR.IO;
using System.Text.RegularExpressions;

#endregion

namespace Shell.NET.Core.Engines
{
	public class TextReplaceEngine : ScanningEngine
	{
		public delegate void PatternFound(string fname, long lineno, string line);
		public event PatternFound  OnPatternFound;

		public bool   OptIgnoreCase;
		public bool   OptBackup;
		public bool   OptRegex;
		public bool   OptMultiline;
		public bool   OptNotifyReplace;
		public Encoding OptEncoding = Encoding.UTF8;

		public string Pattern;
		public string Replace;

		private Regex m_regex;

		public TextReplaceEngine() {}

		public void DoTextReplace(TextWriter stdout, string baseDirectory, string[] files)
		{
			BaseDirectory = baseDirectory;
			Includes.AddRange(files);
			DoTextReplace(stdout);
		}
		public void DoTextReplace(string baseDirectory, string[] files)  {  DoTextReplace(null, baseDirectory, files);  }

		public void DoTextReplace(TextWriter stdout, string baseDirectory, string filePattern)  {  DoTextReplace(stdout, baseDirectory, new string[] { filePattern });  }
		public void DoTextReplace(string baseDirectory, string filePattern)  {  DoTextReplace(null, baseDirectory, new string[] { filePattern });  }

		public void DoTextReplace(TextWriter stdout, string[] files)  {  DoTextReplace(stdout, null, files);  }
		public void DoTextReplace(string[] files) {  DoTextReplace((TextWriter)null, files);  }

		public void DoTextReplace()             {  DoTextReplace((TextWriter)null);  }
		public void DoTextReplace(TextWriter stdout)
		{
			TextReplace(stdout);
		}

		/// <summary>
		/// Relies on m_regex, which is built only by the per-file overload. In multiline mode the
		/// whole text is read as one block and the second pass returns, so lineno is 1; otherwise
		/// each line is matched on its own.
		/// </summary>
		public void TextReplace(TextReader reader, TextWriter writer)
		{
			long lineno = 0;
			string line = null;
			while (true)
			{
				if (OptMultiline)
				{
					if (line != null) 
						return;
					line = reader.ReadToEnd();
				}
				else
					line = reader.ReadLine();

				if (line == null)
					return;

				lineno++;
				if (OptNotifyReplace && m_regex.IsMatch(line))
					if (OnPatternFound != null)
						OnPatternFound(m_statCurrentFile, lineno, line);

				// The "{0}" format keeps braces in the replaced text from being read as format
				// items; WriteLine ends each output line with the writer's newline.
				writer.WriteLine("{0}", m_regex.Replace(line, Replace));
			}
		}

		private void TextReplace(TextWriter stdout)
		{
			foreach (string fn in m_scanner.FileNames)
			{
				// A stop request is checked before each file, so a file already started is
				// finished.
				if (ScanStopped)
					break;

				ForwardProcessingFile(fn);
				try
				{
					TextReplace(fn, stdout);
				}
				catch(FileException fe)
				{
					// When the base class declines to continue, the scan ends with
					// ScanAbortedException.
					if (!ForwardFileError(fn, fe))
						throw new ScanAbortedException(fe);
				}
			}
		}

		private void TextReplace(string fname, TextWriter stdout)
		{
			// Built on the first file and kept, so later changes to Pattern or the options do not
			// take effect on this engine; without OptRegex the pattern is escaped and matched
			// literally.
			if (m_regex == null)
			{
				RegexOptions options = RegexOptions.Compiled;
				if (OptMultiline)
				{
					options |= RegexOptions.Singleline;
					options |= RegexOptions.Multiline;
				}
				if (OptIgnoreCase)    options |= RegexOptions.IgnoreCase;

				if (OptRegex)
					m_regex = new Regex(Pattern, options);
				else
					m_regex = new Regex(Regex.Escape(Pattern), options);
			}

			// GetTempFileName creates the file even when output goes to stdout; it is deleted at
			// the end either way.
			string tempname = Path.GetTempFileName();

			TextReader reader = FileLib.OpenTextFileForRead(
						fname, OptEncoding);
			TextWriter writer = stdout;
			try
			{
				if (stdout == null)
					writer = FileLib.CreateTextFile(
								tempname, OptEncoding);
				TextReplace(reader, writer);
			}
			finally
			{
				reader.Close();

				// Only the temporary file is closed here, also after a failed read or write; a
				// caller-supplied stdout is left open for the caller.
				if (writer != stdout)
					writer.Close();
			}

			// The original file is replaced only when no writer was supplied, with OptBackup
			// passed on to SafeMoveFiles.
			if (stdout == null)
				FileLib.SafeMoveFiles(tempname, fname, OptBackup);

			try  {  File.Delete(tempname);  }
			catch {}
		}
	}
}
