/*
 * Builds a small fixed tool window for one device alert and places it in the lower-right corner of
 * the primary screen's working area. The window shows the device image, an icon, a bold short
 * description and a long description. It also shows a link whose click starts a process on the
 * alert's URL, after any backslashes in the URL are turned into the platform's directory
 * separator.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.Alerts
{
	/// <summary>
	/// A small window telling the user of a device's alert, with a link to what it concerns.
	/// </summary>
	public class PopupNotification : Form
	{
		/// <summary>
		/// Kept so the click handler reads the URL at click time rather than when the window is
		/// built.
		/// </summary>
		private AlertInfo _alertInfo;

		public PopupNotification(AlertInfo alertInfo, Image deviceImage, Image icon, ClientDevice device)
		{
			_alertInfo = alertInfo;

			Text = alertInfo.FriendlyName != null ? alertInfo.FriendlyName : device.FriendlyName;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(320, 170);
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			// Width and Height here are the outer size that ClientSize has just set, so the
			// window's frame ends 8 pixels from the working area's right and bottom edges. For
			// example, a right edge of 1920 and an outer width of 326 give x = 1586.
			Location = new Point(screen.Right - Width - 8, screen.Bottom - Height - 8);

			PictureBox deviceBox = new PictureBox();
			deviceBox.Name = "_deviceImage";
			deviceBox.Image = deviceImage;
			deviceBox.Location = new Point(8, 8);
			deviceBox.Size = new Size(48, 48);
			// Zoom scales the image to fit the 48×48 box while keeping its aspect ratio.
			deviceBox.SizeMode = PictureBoxSizeMode.Zoom;

			PictureBox iconBox = new PictureBox();
			iconBox.Name = "_icon";
			iconBox.Image = icon;
			iconBox.Location = new Point(8, 64);
			iconBox.Size = new Size(16, 16);

			Label shortText = new Label();
			shortText.Name = "_shortDescription";
			shortText.Text = alertInfo.ShortDescription;
			shortText.Font = new Font(Font, FontStyle.Bold);
			shortText.Location = new Point(64, 8);
			shortText.Size = new Size(248, 20);

			Label longText = new Label();
			longText.Name = "_longDescription";
			longText.Text = alertInfo.LongDescription;
			longText.Location = new Point(64, 32);
			longText.Size = new Size(248, 100);

			LinkLabel link = new LinkLabel();
			link.Name = "_link";
			link.Text = alertInfo.OrderSuppliesURLText;
			// Visibility depends only on the URL, so a link text with a null URL is not shown.
			link.Visible = alertInfo.OrderSuppliesURL != null;
			link.Location = new Point(64, 140);
			link.Size = new Size(248, 20);
			link.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);

			Controls.AddRange(new Control[] { deviceBox, iconBox, shortText, longText, link });
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// the program names its files with Windows paths
			Process.Start(_alertInfo.OrderSuppliesURL.Replace('\\', System.IO.Path.DirectorySeparatorChar));
		}
	}
}
