// Stands in for the maker's library LR, which can't be had: the plain window parts that the
// project's forms are built from.
namespace LR.Windows.Forms
{
    using System;
    using System.Windows.Forms;
    using LR.App;
    using LR.IO;

    public class BaseForm : Form
    {
    }

    public class FormWithToolTip : BaseForm
    {
        protected AppConfig m_config;

        /// <summary>
        /// Either argument may be null.
        /// </summary>
        public FormWithToolTip(AppConfig config, CmdLineApp app)
        {
            m_config = config;
        }

        protected void SaveConfig()
        {
            m_config.Save();
        }

        /// <summary>
        /// Shows the program's name and version.
        /// </summary>
        protected void About()
        {
            MessageBox.Show(this, Application.ProductName + " " + Application.ProductVersion, "About");
        }
    }

    public class ResultList : ListView
    {
    }

    public class EnhTabControl : TabControl
    {
    }

    public class EnhTabPage : TabPage
    {
    }

    public class MsgBox
    {
        /// <summary>
        /// True when the user answers Yes to going on after the error.
        /// </summary>
        public static bool QryContinue(FileException e)
        {
            return MessageBox.Show(e.Message + Environment.NewLine + "Continue?", Application.ProductName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        public static void Error(Exception e)
        {
            MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

namespace LR.Windows.Forms.Specialized
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using LR.Shared;

    public class ActionButton : Button
    {
    }

    public class StopButton : Button
    {
        public StopButton()
        {
            Text = "Stop";
        }
    }

    public class OkButton : Button
    {
        public OkButton()
        {
            Text = "OK";
        }
    }

    /// <summary>
    /// Shows, in the status panel that holds it, that a scan runs and then how long it took.
    /// </summary>
    public class ProcessingStatus : Label
    {
        private DateTime m_start;

        public void Start()
        {
            m_start = DateTime.Now;
            Text = "Scanning...";
        }

        public void Stop()
        {
            Text = string.Format("Scanned in {0:0.0} s", (DateTime.Now - m_start).TotalSeconds);
        }
    }

    /// <summary>
    /// A culture picker: choosing a culture makes it the one in use.
    /// </summary>
    public class IntlEFI : ComboBox
    {
        public IntlEFI()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DisplayMember = "NativeName";
            Items.AddRange(CultureInfo.GetCultures(CultureTypes.NeutralCultures));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedItem != null)
                Localizer.SetCulture(((CultureInfo)SelectedItem).Name);
        }
    }
}
