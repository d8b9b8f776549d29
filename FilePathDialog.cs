using System;

public sealed class FilePathDialog:System.Windows.Forms.Form
{
	public FilePathDialog()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Shows the log path modally; the field is set before showing so the Open and Mail handlers
	/// can use it.
	/// </summary>
	public static void ShowPath(System.String path)
	{
		FilePathDialog frm = new FilePathDialog();
		try
		{
			frm.path = path;
			frm.pathTextBox.Text = path;
			frm.ShowDialog();
		}
		finally
		{
			frm.Dispose();
		}
	}

	private System.String path;

	private void  OnOpenClick(System.Object sender, System.EventArgs args)
	{
		// Failures while launching the log are swallowed, and the dialog closes either way.
		try
		{
			using (System.Diagnostics.Process.Start(path))
			{
			}
		}
		catch (System.ComponentModel.Win32Exception)
		{
		}
		catch (System.ObjectDisposedException)
		{
		}
		catch (System.IO.FileNotFoundException)
		{
		}
		Close();
	}

	protected override void  Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void  InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePathDialog));
		this.errorLabel = new System.Windows.Forms.Label();
		this.logFileLabel = new System.Windows.Forms.Label();
		this.pathTextBox = new System.Windows.Forms.TextBox();
		this.closeButton = new System.Windows.Forms.Button();
		this.openButton = new System.Windows.Forms.Button();
		this.mailButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		//
		//errorLabel
		//
		this.errorLabel.AutoSize = true;
		this.errorLabel.Location = new System.Drawing.Point(12, 9);
		this.errorLabel.Name = "frmErrorErrorLabel";
		this.errorLabel.Size = new System.Drawing.Size(132, 13);
		this.errorLabel.TabIndex = 0;
		this.errorLabel.Text = UiText.GetErrorMessage();
		//
		//logFileLabel
		//
		this.logFileLabel.AutoSize = true;
		this.logFileLabel.Location = new System.Drawing.Point(12, 33);
		this.logFileLabel.Name = "frmErrorErrorLogFileLabel";
		this.logFileLabel.Size = new System.Drawing.Size(77, 13);
		this.logFileLabel.TabIndex = 1;
		this.logFileLabel.Text = UiText.GetLogFileLabel();
		//
		//pathTextBox
		//
		this.pathTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.pathTextBox.Location = new System.Drawing.Point(15, 49);
		this.pathTextBox.Name = "frmErrorErrorlogTextbox";
		this.pathTextBox.ReadOnly = true;
		this.pathTextBox.Size = new System.Drawing.Size(541, 20);
		this.pathTextBox.TabIndex = 2;
		//
		//closeButton
		//
		this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.closeButton.Location = new System.Drawing.Point(481, 87);
		this.closeButton.Name = "frmErrorCloseButton";
		this.closeButton.Size = new System.Drawing.Size(75, 23);
		this.closeButton.TabIndex = 3;
		this.closeButton.Text = UiText.GetCloseText();
		this.closeButton.UseVisualStyleBackColor = true;
		this.closeButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args)
								{
									Close();
								});
		//
		//openButton
		//
		this.openButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.openButton.Location = new System.Drawing.Point(366, 87);
		this.openButton.Name = "frmErrorOpenErrorlogButton";
		this.openButton.Size = new System.Drawing.Size(109, 23);
		this.openButton.TabIndex = 4;
		this.openButton.Text = UiText.GetOpenLogText();
		this.openButton.UseVisualStyleBackColor = true;
		this.openButton.Click += new System.EventHandler(this.OnOpenClick);
		//
		//mailButton
		//
		this.mailButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.mailButton.Location = new System.Drawing.Point(258, 87);
		this.mailButton.Name = "frmErrorMailErrorlogButton";
		this.mailButton.Size = new System.Drawing.Size(102, 23);
		this.mailButton.TabIndex = 5;
		this.mailButton.Text = UiText.GetMailLogText();
		this.mailButton.UseVisualStyleBackColor = true;
		this.mailButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args)
								{
									try
									{
										System.String arguments = "subject=VisualExpense logfile" + "&" + "attachment=" + path + ResourceStore.ResolveString(-415603653);
										System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("mailto:", arguments);
										using (System.Diagnostics.Process.Start(startInfo))
										{
										}
									}
									catch (System.ComponentModel.Win32Exception)
									{
									}
									catch (System.ObjectDisposedException)
									{
									}
									catch (System.IO.FileNotFoundException)
									{
									}
									Close();
								});
		//
		//frmError
		//
		this.AcceptButton = this.closeButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.closeButton;
		this.ClientSize = new System.Drawing.Size(566, 120);
		this.Controls.Add(this.mailButton);
		this.Controls.Add(this.openButton);
		this.Controls.Add(this.closeButton);
		this.Controls.Add(this.pathTextBox);
		this.Controls.Add(this.logFileLabel);
		this.Controls.Add(this.errorLabel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MaximumSize = new System.Drawing.Size(584, 164);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(584, 164);
		this.Name = "frmError";
		this.Text = UiText.GetErrorTitle();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label errorLabel;
	private System.Windows.Forms.Label logFileLabel;
	private System.Windows.Forms.TextBox pathTextBox;
	private System.Windows.Forms.Button closeButton;
	private System.Windows.Forms.Button openButton;
	private System.Windows.Forms.Button mailButton;
}
