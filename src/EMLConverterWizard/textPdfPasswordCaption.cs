using System;
using System.Windows.Forms;

namespace EMLConverterWizard
{
	/// <summary>
	/// Asks for the password of one encrypted PDF. strFileName and strFilePath are shown to the
	/// user; strCurrentPassword holds what was typed once OK is pressed.
	/// </summary>
	public class textPdfPasswordCaption : Form
	{
		public string strFileName;
		public string strFilePath;
		public string strCurrentPassword;

		private Label fileLabel;
		private TextBox passwordTextBox;
		private Button okButton;

		public textPdfPasswordCaption()
		{
			fileLabel = new Label();
			passwordTextBox = new TextBox();
			okButton = new Button();
			fileLabel.Location = new System.Drawing.Point(12, 12);
			fileLabel.Size = new System.Drawing.Size(376, 40);
			passwordTextBox.Location = new System.Drawing.Point(12, 58);
			passwordTextBox.Size = new System.Drawing.Size(280, 20);
			passwordTextBox.UseSystemPasswordChar = true;
			okButton.Location = new System.Drawing.Point(308, 56);
			okButton.Text = "OK";
			// With ShowDialog this result closes the form after OnOkClick runs, so
			// strCurrentPassword is set first.
			okButton.DialogResult = DialogResult.OK;
			okButton.Click += new EventHandler(OnOkClick);
			ClientSize = new System.Drawing.Size(400, 92);
			Controls.Add(fileLabel);
			Controls.Add(passwordTextBox);
			Controls.Add(okButton);
			// Enter also presses OK. Closing the form any other way leaves strCurrentPassword as
			// it was.
			AcceptButton = okButton;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Password";
			Load += new EventHandler(OnLoad);
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// Load reads the fields once, so they must be set before the form is shown.
			fileLabel.Text = "Password to open " + strFileName + "\r\n" + strFilePath;
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			strCurrentPassword = passwordTextBox.Text;
		}
	}
}
