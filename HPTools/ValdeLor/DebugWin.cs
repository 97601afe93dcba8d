/*
 * Shows debug messages in a window: a read-only, non-wrapping rich text box fills the main panel,
 * with Save and Clear buttons in a lower panel. Each write appends to the box and repaints the
 * form at once. Save writes the box to a file as rich or plain text, depending on the chosen
 * filter, and Clear empties it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Com.HP.App.HPTools.ValdeLor
{
	public class DebugWin : System.Windows.Forms.Form, IDebug
	{
		#region Private Fields

		private System.Windows.Forms.RichTextBox _debugEditControl;
		private System.Windows.Forms.Button _saveButton;

		private System.Windows.Forms.Button _clearButton;
		private System.Windows.Forms.Panel _lowerPanel;
		private System.Windows.Forms.Panel _mainPanel;
		private System.Windows.Forms.Panel _savePanel;
		private System.Windows.Forms.Panel _clearPanel;
		private System.ComponentModel.Container _debugWindowComponents;

		#endregion
		#region Constructor

		/// <summary>
		/// CheckForIllegalCrossThreadCalls is static, so turning it off here disables the check for
		/// every control in the process, not only this window.
		/// </summary>
		public DebugWin()
		{			
			InitializeComponent();

			//set the cross thread property to avoid invokes on every write
			Control.CheckForIllegalCrossThreadCalls = false;
		}
		#endregion
		#region IDebug Methods 

		public void WriteLine()
		{
			if (_debugEditControl != null)
			{
				_debugEditControl.AppendText("\n");
				// Refresh forces an immediate repaint instead of waiting for the message loop to
				// paint the new text.
				this.Refresh ();
			}

		}


		public void WriteLine(string msg)
		{
			if (_debugEditControl != null)
			{
				_debugEditControl.AppendText(msg + "\n");
				this.Refresh ();
			}
		}

		public void WriteLine(string msg, params object[] formatParams)
		{
			if (_debugEditControl != null)
			{
				// The newline is added before formatting, so it becomes part of the format string.
				_debugEditControl.AppendText (String.Format (msg + "\n", formatParams));
				this.Refresh ();
			}
		}

		public void Write(string msg)
		{
			if (_debugEditControl != null)
			{
				_debugEditControl.AppendText(msg);
				this.Refresh ();
			}
		}

		public void Write(string msg, params object[] formatParams)
		{
			if (_debugEditControl != null)
			{
				_debugEditControl.AppendText (String.Format (msg, formatParams));
				this.Refresh ();
			}
		}

		public void SetTitle(string title)
		{
			this.Text = title;
		}

		public void ShowDisplay()
		{
			base.Show ();
		}

		public void Clear()
		{
			if (_debugEditControl != null)
			{
				_debugEditControl.Clear ();
			}
		}
		#endregion
		#region Windows Stuff
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_debugWindowComponents != null)
				{
					_debugWindowComponents.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
		    this._debugEditControl = new System.Windows.Forms.RichTextBox();
			this._saveButton = new System.Windows.Forms.Button();
			this._clearButton = new System.Windows.Forms.Button();
			this._lowerPanel = new System.Windows.Forms.Panel();
			this._mainPanel = new System.Windows.Forms.Panel();
			this._savePanel = new System.Windows.Forms.Panel();
			this._clearPanel = new System.Windows.Forms.Panel();
			this._lowerPanel.SuspendLayout();
			this._mainPanel.SuspendLayout();
			this._savePanel.SuspendLayout();
			this._clearPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _debugEditControl
			// 
			this._debugEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._debugEditControl.Location = new System.Drawing.Point(0, 0);
			this._debugEditControl.Name = "_debugEditControl";
			this._debugEditControl.ReadOnly = true;
			this._debugEditControl.Size = new System.Drawing.Size(516, 370);
			this._debugEditControl.TabIndex = 1;
			this._debugEditControl.Text = "";
			this._debugEditControl.WordWrap = false;
			// 
			// _saveButton
			// 
			this._saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._saveButton.Location = new System.Drawing.Point(80, 8);
			this._saveButton.Name = "_saveButton";
			this._saveButton.Size = new System.Drawing.Size(115, 23);
			this._saveButton.TabIndex = 3;
			this._saveButton.Text = "Save...";
			this._saveButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._saveButton_MouseDown);
			// 
			// _clearButton
			// 
			this._clearButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._clearButton.Location = new System.Drawing.Point(0, 8);
			this._clearButton.Name = "_clearButton";
			this._clearButton.Size = new System.Drawing.Size(115, 23);
			this._clearButton.TabIndex = 4;
			this._clearButton.Text = "Clear";
			this._clearButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this._clearButton_MouseDown);
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this._savePanel);
			this._lowerPanel.Controls.Add(this._clearPanel);
			this._lowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._lowerPanel.Location = new System.Drawing.Point(10, 380);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(516, 40);
			this._lowerPanel.TabIndex = 5;
			// 
			// _mainPanel
			// 
			this._mainPanel.Controls.Add(this._debugEditControl);
			this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainPanel.Location = new System.Drawing.Point(10, 10);
			this._mainPanel.Name = "_mainPanel";
			this._mainPanel.Size = new System.Drawing.Size(516, 370);
			this._mainPanel.TabIndex = 6;
			// 
			// _savePanel
			// 
			this._savePanel.Controls.Add(this._saveButton);
			this._savePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._savePanel.Location = new System.Drawing.Point(0, 0);
			this._savePanel.Name = "_savePanel";
			this._savePanel.Size = new System.Drawing.Size(200, 40);
			this._savePanel.TabIndex = 5;
			// 
			// _clearPanel
			// 
			this._clearPanel.Controls.Add(this._clearButton);
			this._clearPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this._clearPanel.Location = new System.Drawing.Point(316, 0);
			this._clearPanel.Name = "_clearPanel";
			this._clearPanel.Size = new System.Drawing.Size(200, 40);
			this._clearPanel.TabIndex = 6;
			// 
			// DebugWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 430);
			this.Controls.Add(this._mainPanel);
			this.Controls.Add(this._lowerPanel);
			this.DockPadding.All = 10;
			this.Name = "DebugWin";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Debug Window";
			this._lowerPanel.ResumeLayout(false);
			this._mainPanel.ResumeLayout(false);
			this._savePanel.ResumeLayout(false);
			this._clearPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void _saveButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog ();
			
			//init the SaveFileDialog options
			sfd.Filter = "RTF Files|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			sfd.FilterIndex = 1;
			sfd.RestoreDirectory = true;

			if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName.Length > 0)
			{
				if (_debugEditControl != null)
				{
					// FilterIndex is 1-based. 1 saves rich text format, while 2 and the all-files
					// choice both save plain text.
					if (sfd.FilterIndex == 1)
					{
						_debugEditControl.SaveFile (sfd.FileName);
					} 
					else if (sfd.FilterIndex == 2)
					{
						_debugEditControl.SaveFile (sfd.FileName, RichTextBoxStreamType.PlainText);
					}
					else
					{
						_debugEditControl.SaveFile (sfd.FileName, RichTextBoxStreamType.PlainText);
					}
				}
			}

		}

		/// <summary>
		/// Wired to MouseDown, so it empties the box through the IDebug Clear method on mouse
		/// press.
		/// </summary>
		private void _clearButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Clear ();
		}

		#endregion


	}
}
