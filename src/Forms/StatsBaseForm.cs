/*
 * A fixed-size dialog shows an image, a caption and a bold file-count label, and is closed with
 * its OK button. Derived forms can reach the two labels because they are protected.
 */
namespace Shell.NET.Core.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using LR.Windows.Forms;

	/// <summary>
	/// Base dialog showing the statistics of a file scan.
	/// </summary>
	public class StatsBaseForm : BaseForm
	{
        // ==============================================
        // attributes
        // ==============================================
        protected System.Windows.Forms.Label m_lblFilesCount;
        protected System.Windows.Forms.Label m_txtFilesCount;
        private System.Windows.Forms.PictureBox pictureBox1;
        private LR.Windows.Forms.Specialized.OkButton cmdOK;
        
        // ==============================================
        // constructors and finalizers
        // ==============================================
        public StatsBaseForm()
		{
			InitializeComponent();
		}

        // ================================================================
        //    IDE generated Code
        // ================================================================
        private void InitializeComponent() 
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatsBaseForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_lblFilesCount = new System.Windows.Forms.Label();
            this.m_txtFilesCount = new System.Windows.Forms.Label();
            this.cmdOK = new LR.Windows.Forms.Specialized.OkButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(86, 83);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // m_lblFilesCount
            // 
            this.m_lblFilesCount.BackColor = System.Drawing.Color.Transparent;
            this.m_lblFilesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_lblFilesCount.Location = new System.Drawing.Point(106, 9);
            this.m_lblFilesCount.Name = "m_lblFilesCount";
            this.m_lblFilesCount.Size = new System.Drawing.Size(192, 28);
            this.m_lblFilesCount.TabIndex = 1;
            this.m_lblFilesCount.Text = "Total files scanned:";
            this.m_lblFilesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblFilesCount.UseMnemonic = false;
            // 
            // m_txtFilesCount
            // 
            this.m_txtFilesCount.BackColor = System.Drawing.Color.Transparent;
            this.m_txtFilesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_txtFilesCount.Location = new System.Drawing.Point(298, 9);
            this.m_txtFilesCount.Name = "m_txtFilesCount";
            this.m_txtFilesCount.Size = new System.Drawing.Size(57, 28);
            this.m_txtFilesCount.TabIndex = 4;
            this.m_txtFilesCount.Text = "123";
            this.m_txtFilesCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_txtFilesCount.UseMnemonic = false;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdOK.Location = new System.Drawing.Point(427, 69);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(105, 37);
            this.cmdOK.TabIndex = 7;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // StatsBaseForm
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(544, 118);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.m_txtFilesCount);
            this.Controls.Add(this.m_lblFilesCount);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "StatsBaseForm";
            this.Text = "StatsBaseForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The OK button's DialogResult is None, so this handler is what closes the form;
        /// AcceptButton routes the Enter key here too.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

	}
}
