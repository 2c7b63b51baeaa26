using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LoggingSetup
{
	public partial class Form1 : Form
	{
		private IContainer components;

		private CheckBox chkError;

		private CheckBox chkWarning;

		private CheckBox chkMemory;

		private CheckBox chkEvents;

		private CheckBox chkInfo;

		private GroupBox groupBox1;

		private Button btnSet;

		private Button btnCancel;

		private TextBox txtFolder;

		private Button btnPick;

		private Label label1;

		private FolderBrowserDialog folderBrowserDialog1;

		private Button btnViewLog;

		private CheckBox chkPTZ;

		private TextBox txtLogMegs;

		private Label label2;

		private ErrorProvider errorProvider1;

		private CheckBox chkVerbose;

		private CheckBox chkVideo;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			chkError = new CheckBox();
			chkWarning = new CheckBox();
			chkMemory = new CheckBox();
			chkEvents = new CheckBox();
			chkInfo = new CheckBox();
			groupBox1 = new GroupBox();
			chkVideo = new CheckBox();
			chkPTZ = new CheckBox();
			btnSet = new Button();
			btnCancel = new Button();
			txtFolder = new TextBox();
			btnPick = new Button();
			label1 = new Label();
			folderBrowserDialog1 = new FolderBrowserDialog();
			btnViewLog = new Button();
			txtLogMegs = new TextBox();
			label2 = new Label();
			errorProvider1 = new ErrorProvider(components);
			chkVerbose = new CheckBox();
			groupBox1.SuspendLayout();
			((ISupportInitialize)errorProvider1).BeginInit();
			SuspendLayout();
			chkError.AutoSize = true;
			chkError.Checked = true;
			chkError.CheckState = CheckState.Checked;
			chkError.Location = new System.Drawing.Point(20, 28);
			chkError.Margin = new System.Windows.Forms.Padding(2);
			chkError.Name = "chkError";
			chkError.Size = new System.Drawing.Size(129, 17);
			chkError.TabIndex = 0;
			chkError.Text = "&Error (Error messages)";
			chkError.UseVisualStyleBackColor = true;
			chkWarning.AutoSize = true;
			chkWarning.Checked = true;
			chkWarning.CheckState = CheckState.Checked;
			chkWarning.Location = new System.Drawing.Point(20, 61);
			chkWarning.Margin = new System.Windows.Forms.Padding(2);
			chkWarning.Name = "chkWarning";
			chkWarning.Size = new System.Drawing.Size(165, 17);
			chkWarning.TabIndex = 1;
			chkWarning.Text = "&Warning (Warning messages)";
			chkWarning.UseVisualStyleBackColor = true;
			chkMemory.AutoSize = true;
			chkMemory.Location = new System.Drawing.Point(20, 226);
			chkMemory.Margin = new System.Windows.Forms.Padding(2);
			chkMemory.Name = "chkMemory";
			chkMemory.Size = new System.Drawing.Size(200, 17);
			chkMemory.TabIndex = 2;
			chkMemory.Text = "&Memory (Memory allocation statistics)";
			chkMemory.UseVisualStyleBackColor = true;
			chkEvents.AutoSize = true;
			chkEvents.Location = new System.Drawing.Point(20, 127);
			chkEvents.Margin = new System.Windows.Forms.Padding(2);
			chkEvents.Name = "chkEvents";
			chkEvents.Size = new System.Drawing.Size(185, 17);
			chkEvents.TabIndex = 3;
			chkEvents.Text = "E&vents (Event reporting mesages)";
			chkEvents.UseVisualStyleBackColor = true;
			chkInfo.AutoSize = true;
			chkInfo.Checked = true;
			chkInfo.CheckState = CheckState.Checked;
			chkInfo.Location = new System.Drawing.Point(20, 94);
			chkInfo.Margin = new System.Windows.Forms.Padding(2);
			chkInfo.Name = "chkInfo";
			chkInfo.Size = new System.Drawing.Size(151, 17);
			chkInfo.TabIndex = 4;
			chkInfo.Text = "&Info (General purpose info)";
			chkInfo.UseVisualStyleBackColor = true;
			groupBox1.Controls.Add(chkVideo);
			groupBox1.Controls.Add(chkPTZ);
			groupBox1.Controls.Add(chkInfo);
			groupBox1.Controls.Add(chkEvents);
			groupBox1.Controls.Add(chkMemory);
			groupBox1.Controls.Add(chkWarning);
			groupBox1.Controls.Add(chkError);
			groupBox1.Location = new System.Drawing.Point(18, 10);
			groupBox1.Margin = new System.Windows.Forms.Padding(2);
			groupBox1.Name = "groupBox1";
			groupBox1.Padding = new System.Windows.Forms.Padding(2);
			groupBox1.Size = new System.Drawing.Size(277, 260);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "What Is Being Logged";
			chkVideo.AutoSize = true;
			chkVideo.Location = new System.Drawing.Point(20, 160);
			chkVideo.Margin = new System.Windows.Forms.Padding(2);
			chkVideo.Name = "chkVideo";
			chkVideo.Size = new System.Drawing.Size(139, 17);
			chkVideo.TabIndex = 7;
			chkVideo.Text = "Vi&deo (Displaying video)";
			chkVideo.UseVisualStyleBackColor = true;
			chkPTZ.AutoSize = true;
			chkPTZ.Location = new System.Drawing.Point(20, 193);
			chkPTZ.Margin = new System.Windows.Forms.Padding(2);
			chkPTZ.Name = "chkPTZ";
			chkPTZ.Size = new System.Drawing.Size(47, 17);
			chkPTZ.TabIndex = 6;
			chkPTZ.Text = "PT&Z";
			chkPTZ.UseVisualStyleBackColor = true;
			btnSet.DialogResult = DialogResult.OK;
			btnSet.Location = new System.Drawing.Point(20, 437);
			btnSet.Margin = new System.Windows.Forms.Padding(2);
			btnSet.Name = "btnSet";
			btnSet.Size = new System.Drawing.Size(56, 24);
			btnSet.TabIndex = 4;
			btnSet.Text = "&Set";
			btnSet.UseVisualStyleBackColor = true;
			btnSet.Click += new EventHandler(btnSet_Click);
			btnCancel.CausesValidation = false;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(104, 437);
			btnCancel.Margin = new System.Windows.Forms.Padding(2);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(56, 24);
			btnCancel.TabIndex = 5;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			txtFolder.CausesValidation = false;
			txtFolder.Location = new System.Drawing.Point(18, 348);
			txtFolder.Margin = new System.Windows.Forms.Padding(2);
			txtFolder.Name = "txtFolder";
			txtFolder.Size = new System.Drawing.Size(234, 20);
			txtFolder.TabIndex = 2;
			btnPick.Location = new System.Drawing.Point(259, 349);
			btnPick.Margin = new System.Windows.Forms.Padding(2);
			btnPick.Name = "btnPick";
			btnPick.Size = new System.Drawing.Size(34, 19);
			btnPick.TabIndex = 3;
			btnPick.Text = "<<<";
			btnPick.UseVisualStyleBackColor = true;
			btnPick.Click += new EventHandler(btnPick_Click);
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(18, 329);
			label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(77, 13);
			label1.TabIndex = 1;
			label1.Text = "Logging Folder";
			folderBrowserDialog1.Description = "Logging Folder";
			btnViewLog.CausesValidation = false;
			btnViewLog.Location = new System.Drawing.Point(187, 437);
			btnViewLog.Margin = new System.Windows.Forms.Padding(2);
			btnViewLog.Name = "btnViewLog";
			btnViewLog.Size = new System.Drawing.Size(100, 24);
			btnViewLog.TabIndex = 6;
			btnViewLog.Text = "View L&og File";
			btnViewLog.UseVisualStyleBackColor = true;
			btnViewLog.Click += new EventHandler(btnViewLog_Click);
			errorProvider1.SetIconAlignment(txtLogMegs, ErrorIconAlignment.BottomRight);
			txtLogMegs.Location = new System.Drawing.Point(152, 386);
			txtLogMegs.Margin = new System.Windows.Forms.Padding(2);
			txtLogMegs.MaxLength = 4;
			txtLogMegs.Name = "txtLogMegs";
			txtLogMegs.Size = new System.Drawing.Size(33, 20);
			txtLogMegs.TabIndex = 7;
			txtLogMegs.Validating += new CancelEventHandler(txtLogMegs_Validating);
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(26, 387);
			label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(125, 13);
			label2.TabIndex = 8;
			label2.Text = "Max logfile size (MBytes):";
			errorProvider1.ContainerControl = this;
			chkVerbose.AutoSize = true;
			chkVerbose.Location = new System.Drawing.Point(37, 292);
			chkVerbose.Margin = new System.Windows.Forms.Padding(2);
			chkVerbose.Name = "chkVerbose";
			chkVerbose.Size = new System.Drawing.Size(184, 17);
			chkVerbose.TabIndex = 9;
			chkVerbose.Text = "&Verbose (Extra info for the above)";
			chkVerbose.UseVisualStyleBackColor = true;
			AcceptButton = btnSet;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			CausesValidation = false;
			ClientSize = new System.Drawing.Size(307, 480);
			Controls.Add(chkVerbose);
			Controls.Add(label2);
			Controls.Add(txtLogMegs);
			Controls.Add(btnViewLog);
			Controls.Add(label1);
			Controls.Add(btnPick);
			Controls.Add(txtFolder);
			Controls.Add(btnCancel);
			Controls.Add(btnSet);
			Controls.Add(groupBox1);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Margin = new System.Windows.Forms.Padding(2);
			MaximizeBox = false;
			Name = "Form1";
			Text = "Dranetia / OnGuard  Logging";
			FormClosing += new FormClosingEventHandler(Form1_FormClosing);
			Load += new EventHandler(Form1_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((ISupportInitialize)errorProvider1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
