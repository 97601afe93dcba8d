/*
 * Shows a fixed-size, centered dialog with the system error icon, a message label and one OK
 * button. Show builds the dialog, runs it modally, disposes it and returns the user's result. The
 * title and message set what appears, while the image is always the error icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Com.HP.App.HPAppTools
{
	public enum OOVMessageBoxButtons
	{
		OK
	}

	public enum OOVMessageBoxImageType
	{
		Error
	}

	/// <summary>
	/// The application's message box: a title, an image, a message and its buttons.
	/// </summary>
	public class OOVMessageBox : Form
	{
		private Label _message;

		private OOVMessageBox(string title, string message, OOVMessageBoxButtons buttons, OOVMessageBoxImageType imageType)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(380, 130);

			PictureBox image = new PictureBox();
			image.Image = SystemIcons.Error.ToBitmap();
			image.Location = new Point(12, 12);
			image.Size = new Size(32, 32);

			_message = new Label();
			_message.Name = "_message";
			_message.Text = message;
			_message.Location = new Point(56, 12);
			_message.Size = new Size(312, 70);

			Button ok = new Button();
			ok.Text = "OK";
			// Clicking the button closes the modal dialog and makes ShowDialog return OK.
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(293, 95);
			// Makes Enter press OK.
			AcceptButton = ok;

			Controls.AddRange(new Control[] { image, _message, ok });
		}

		public static DialogResult Show(string title, string message, OOVMessageBoxButtons buttons, OOVMessageBoxImageType imageType)
		{
			// A form shown with ShowDialog is not disposed when it closes, so the using block
			// frees it once the result is known.
			using (OOVMessageBox box = new OOVMessageBox(title, message, buttons, imageType))
			{
				return box.ShowDialog();
			}
		}
	}
}
