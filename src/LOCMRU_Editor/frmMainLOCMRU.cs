using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Win32;		// Registry functions
using Microsoft.WindowsCE.Forms;  //Input panel functions
using System.Runtime.InteropServices;  // DLL declaration
using System.IO;			//temporary file operations
using System.Text;			//encoding

namespace LOCMRU_Editor
{
	public class frmMainLOCMRU : System.Windows.Forms.Form
	{
		[DllImport("Coredll.dll")]
		public extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("Coredll.dll")]
		public extern static bool SetForegroundWindow (IntPtr hWnd);

		const string keyName = @"SOFTWARE\Microsoft\Calendar\LOCMRU";

		const string ApplicationName = "LOCMRU";

		private OpenNETCF.Win32.RegistryKey regKey;

		private int lstMRUTop;
		private int lstMRUBottom;
		private bool IsRegisteredVersion;

		ImageButton.ImageButton btnAdd;
		ImageButton.ImageButton btnEdit;
		ImageButton.ImageButton btnDelete;
		ImageButton.ImageButton btnMoveUp;
		ImageButton.ImageButton btnMoveDown;
		ImageButton.ImageButton btnReload;
		ImageButton.ImageButton btnExport;
		ImageButton.ImageButton btnAbout;

		private System.Windows.Forms.MainMenu mnuMainLOCMRU;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.ListBox lstMRU;
		private System.Windows.Forms.Label lblBanner;
		private Microsoft.WindowsCE.Forms.InputPanel sipMainLOCMRU;
		private System.Windows.Forms.MenuItem mnuFileExport;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.SaveFileDialog dlgExport;
		private System.Windows.Forms.MenuItem mnuHelpRegistration;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuHelpAbout;

		public frmMainLOCMRU()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The toolbar buttons form a column at x = 214, 21 pixels square and spaced 22 pixels
			// apart, starting level with the list top at y = 28. Only About sits above, at y = 1.
			btnAdd = new ImageButton.ImageButton(214,28,21,21);
			btnAdd.ForeColor = Color.Red;
			btnAdd.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Add.jpg"));
			btnAdd.Click += new EventHandler(btnAdd_Click);
			this.Controls.Add(btnAdd);
			
			btnDelete = new ImageButton.ImageButton(214,50,21,21);
			btnDelete.ForeColor = Color.Red;
			btnDelete.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Delete.jpg"));
			btnDelete.Click += new EventHandler(btnDelete_Click);
			this.Controls.Add(btnDelete);

			btnEdit = new ImageButton.ImageButton(214,72,21,21);
			btnEdit.ForeColor = Color.Red;
			btnEdit.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Edit.jpg"));
			btnEdit.Click += new EventHandler(btnEdit_Click);
			this.Controls.Add(btnEdit);

			btnMoveUp = new ImageButton.ImageButton(214,94,21,21);
			btnMoveUp.ForeColor = Color.Red;
			btnMoveUp.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Up.jpg"));
			btnMoveUp.Click += new EventHandler(btnMoveUp_Click);
			this.Controls.Add(btnMoveUp);

			btnMoveDown = new ImageButton.ImageButton(214,116,21,21);
			btnMoveDown.ForeColor = Color.Red;
			btnMoveDown.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Down.jpg"));
			btnMoveDown.Click += new EventHandler(btnMoveDown_Click);
			this.Controls.Add(btnMoveDown);

			btnReload = new ImageButton.ImageButton(214,138,21,21);
			btnReload.ForeColor = Color.Red;
			btnReload.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Reload.jpg"));
			btnReload.Click += new EventHandler(btnReload_Click);
			this.Controls.Add(btnReload);

			btnExport = new ImageButton.ImageButton(214,160,21,21);
			btnExport.ForeColor = Color.Red;
			btnExport.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.Export.jpg"));
			btnExport.Click += new EventHandler(mnuFileExport_Click);
			this.Controls.Add(btnExport);

			btnAbout = new ImageButton.ImageButton(214,1,21,21);
			btnAbout.ForeColor = Color.Red;
			btnAbout.ButtonImage = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("LOCMRU_Editor.About.jpg"));
			btnAbout.Click += new EventHandler(mnuHelpAbout_Click);
			this.Controls.Add(btnAbout);

		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMainLOCMRU));
this.mnuMainLOCMRU = new System.Windows.Forms.MainMenu();
this.mnuFile = new System.Windows.Forms.MenuItem();
this.mnuFileExit = new System.Windows.Forms.MenuItem();
this.menuItem1 = new System.Windows.Forms.MenuItem();
this.mnuFileExport = new System.Windows.Forms.MenuItem();
this.mnuHelpRegistration = new System.Windows.Forms.MenuItem();
this.lstMRU = new System.Windows.Forms.ListBox();
this.sipMainLOCMRU = new Microsoft.WindowsCE.Forms.InputPanel();
this.lblBanner = new System.Windows.Forms.Label();
this.dlgExport = new System.Windows.Forms.SaveFileDialog();
this.mnuHelp = new System.Windows.Forms.MenuItem();
this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
this.mnuMainLOCMRU.MenuItems.Add(this.mnuFile);
this.mnuMainLOCMRU.MenuItems.Add(this.mnuHelp);
this.mnuFile.MenuItems.Add(this.mnuFileExit);
this.mnuFile.MenuItems.Add(this.menuItem1);
this.mnuFile.MenuItems.Add(this.mnuFileExport);
this.mnuFile.Text = "File";
this.mnuFile.Popup += new System.EventHandler(this.mnuFile_Popup);
// 
// mnuFileExit
// 
this.mnuFileExit.Text = "Exit";
this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
// 
// menuItem1
// 
this.menuItem1.Text = "-";
// 
// mnuFileExport
// 
this.mnuFileExport.Enabled = false;
this.mnuFileExport.Text = "Export...";
this.mnuFileExport.Click += new System.EventHandler(this.mnuFileExport_Click);
// 
// mnuHelpRegistration
// 
this.mnuHelpRegistration.Text = "Registration...";
this.mnuHelpRegistration.Click += new System.EventHandler(this.mnuHelpRegistration_Click);
// 
// lstMRU
// 
this.lstMRU.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
this.lstMRU.Location = new System.Drawing.Point(3, 28);
this.lstMRU.Size = new System.Drawing.Size(206, 236);
this.lstMRU.SelectedIndexChanged += new System.EventHandler(this.lstMRU_SelectedIndexChanged);
// 
// sipMainLOCMRU
// 
this.sipMainLOCMRU.EnabledChanged += new System.EventHandler(this.sipMainLOCMRU_EnabledChanged);
// 
// lblBanner
// 
this.lblBanner.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
this.lblBanner.ForeColor = System.Drawing.SystemColors.Highlight;
this.lblBanner.Location = new System.Drawing.Point(0, 5);
this.lblBanner.Size = new System.Drawing.Size(208, 18);
this.lblBanner.Text = "  Appointment Location List Editor";
// 
// dlgExport
// 
this.dlgExport.FileName = "LOCMRU.reg";
this.dlgExport.Filter = "Registry files|*.reg";
this.dlgExport.InitialDirectory = "\\My Documents\\";
// 
// mnuHelp
// 
this.mnuHelp.MenuItems.Add(this.mnuHelpRegistration);
this.mnuHelp.MenuItems.Add(this.mnuHelpAbout);
this.mnuHelp.Text = "Help";
// 
// mnuHelpAbout
// 
this.mnuHelpAbout.Text = "About...";
this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
// 
// frmMainLOCMRU
// 
this.Controls.Add(this.lblBanner);
this.Controls.Add(this.lstMRU);
this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
this.Menu = this.mnuMainLOCMRU;
this.MinimizeBox = false;
this.Text = "LOCMRU Editor";
this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMainLOCMRU_Closing);
this.Load += new System.EventHandler(this.frmMainLOCMRU_Load);
this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMainLOCMRU_Paint);

}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new frmMainLOCMRU());
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();  //Close Form
		}

		private void frmMainLOCMRU_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Changes reach the registry only through closing the form, and only when a valid
			// licence was found or entered. Otherwise all edits are discarded.
			if (IsRegisteredVersion)
			{
				SaveToRegistry();
			}
		}

		private void frmMainLOCMRU_Load(object sender, System.EventArgs e)
		{
			// initialize private variables to usable values
			lstMRUTop = lstMRU.Top;
			// The designer bounds are kept so the list can return to full height when the input
			// panel closes.
			lstMRUBottom = lstMRU.Bottom;

			// check to see if this is the registered version
			CheckIfRegisteredVersion();

			// if not, then alert the user
			if (!IsRegisteredVersion)
			{
				MessageBox.Show("Unregistered version with limited functionality. Can edit list but items will not be saved");
			}

			// load the items from the registry to the list
			LoadLOCMRUItems();
		}	

		public void LoadLOCMRUItems()
		{
			// CreateSubKey opens the key or creates it, so a device without the key simply shows
			// an empty list.
			regKey = Registry.LocalMachine.CreateSubKey(keyName);
			if (regKey.ValueCount <= 0)
			{
				// There are no items to retrieve
				lstMRU.Items.Clear();
				MessageBox.Show("There are no items to retrieve. Use the \"Add\" button to create new items.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			else
			{
				// There are items in the registry to retrieve
				string[] valueNames = regKey.GetValueNames();
				lstMRU.Items.Clear();
				string s;
				foreach (string valueName in valueNames)
				{
					// Each value is cast to string, so a non-string value in the key throws here.
					// Items appear in the order GetValueNames returns them.
					s = (string) regKey.GetValue(valueName);
					lstMRU.Items.Add(s);
				}
			}
			// close the key
			regKey.Close();

			// Update all the button states
			UpdateButtons();
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			frmAboutLOCMRU frmAboutLOCMRU = new frmAboutLOCMRU();

			if (IsRegisteredVersion)
			{
				frmAboutLOCMRU.lblAboutLicense.TextAlign = ContentAlignment.TopCenter;
				// When the device owner name is blank, the device ID is shown instead.
				if (OwnerName.GetOwnerName().Trim().Length > 0)
				{
					frmAboutLOCMRU.lblAboutLicense.Text = "LOCMRU - Registered by " + OwnerName.GetOwnerName();
				}
				else
				{
					frmAboutLOCMRU.lblAboutLicense.Text = "LOCMRU - Registered by " + DeviceID.GetID();
				}
			}
			else
			{
				frmAboutLOCMRU.lblAboutLicense.TextAlign = ContentAlignment.TopCenter;
				frmAboutLOCMRU.lblAboutLicense.Text = "LOCMRU - Unregistered version for evaluation use. Limited functionality (cannot save changes).";

				frmAboutLOCMRU.lblAboutLicense.Text = frmAboutLOCMRU.lblAboutLicense.Text + "\r\n\r\nPlease visit the product page at http://www.example-software.example/ for information on how to purchase a registration code.";
			}
			
			// Set caption of frmAbout, clear title of this form, and disable sip to get more real estate
			string appTitle = this.Text;
			// The main title is cleared while the dialog is open and restored afterwards.
			// FindWindow below looks the window up by that restored title.
			this.Text = "";
			frmAboutLOCMRU.Text = appTitle;
			bool sipState = sipMainLOCMRU.Enabled;
			sipMainLOCMRU.Enabled = false;

			// Show AboutBox
			frmAboutLOCMRU.ShowDialog();
			// The About form is disposed before the main title and input panel are restored.
			frmAboutLOCMRU.Dispose();

			// Restore title and sip
			this.Text = appTitle;
			sipMainLOCMRU.Enabled = sipState;

			// Bring main window back to foreground
			IntPtr mainWindowHwnd = FindWindow(null, this.Text);
			if (mainWindowHwnd != IntPtr.Zero)
			{
				SetForegroundWindow(mainWindowHwnd);
			}
		}

		private void sipMainLOCMRU_EnabledChanged(object sender, System.EventArgs e)
		{
		if (sipMainLOCMRU.Enabled)
		{
		//sip is on
		lstMRU.Size = new Size(lstMRU.Width, sipMainLOCMRU.VisibleDesktop.Height - lstMRUTop);
		}
			
		else
		{
		//sip is off

			lstMRU.Size = new Size(lstMRU.Width, lstMRUBottom - lstMRUTop);	
		}
		}

		private void lstMRU_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		// Function to conditionally enable or disable, and show or hide, buttons to match
		// the current state of the list.
		public void UpdateButtons()
		{
			// Edit and Delete read SelectedItem without checking it, so they must stay hidden
			// whenever nothing is selected.
			if (lstMRU.SelectedIndex >= 0)
			{
				btnEdit.Enabled = true;
				btnEdit.Show();
				btnDelete.Enabled = true;
				btnDelete.Show();
			}
			else
			{
				btnEdit.Enabled = false;
				btnEdit.Hide();
				btnDelete.Enabled = false;
				btnDelete.Hide();
			}

			// Move-up is offered only below the first item. btnMoveUp_Click relies on this,
			// because i - 1 would be -1 at index 0.
			if (lstMRU.SelectedIndex > 0)
			{
				btnMoveUp.Enabled = true;
				btnMoveUp.Show();
			}
			else
			{
				btnMoveUp.Enabled = false;
				btnMoveUp.Hide();
			}

			// Move-down needs a selection that is not the last item. For example, with 4 items,
			// indexes 0 to 2 qualify.
			if (lstMRU.SelectedIndex >= 0 && lstMRU.SelectedIndex < (lstMRU.Items.Count - 1) && lstMRU.Items.Count > 1)
			{
				btnMoveDown.Enabled = true;
				btnMoveDown.Show();
			}
			else
			{
				btnMoveDown.Enabled = false;
				btnMoveDown.Hide();
			}

			// The list is capped at 8 entries. At 8 or more the Add button is hidden, so no
			// further items can be inserted.
			if (lstMRU.Items.Count >= 8)
			{
				btnAdd.Enabled = false;
				btnAdd.Hide();
			}
			else
			{
				btnAdd.Enabled = true;
				btnAdd.Show();
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show("Is it OK to delete item?\n\n" + lstMRU.SelectedItem.ToString(), this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			
			if (dr == DialogResult.OK)
			{
				// Removing the item clears the selection, which hides Edit, Delete and the move
				// buttons again.
				lstMRU.Items.RemoveAt(lstMRU.SelectedIndex);
				UpdateButtons();
			}
		}

		private void btnReload_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show("Is it OK to reload existing items from the registry?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			
			if (dr == DialogResult.OK)
			{
				// LoadLOCMRUItems already refreshes the buttons, so the following call repeats
				// that work.
				LoadLOCMRUItems();
				UpdateButtons();
			}
		}

		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{
			// Removing and reinserting the item drops the selection, so it is set again on the
			// moved item.
			string s = lstMRU.SelectedItem.ToString();
			int i = lstMRU.SelectedIndex;

			lstMRU.Items.RemoveAt(i);
			lstMRU.Items.Insert(i - 1, s);
			lstMRU.SelectedIndex = i - 1;
			lstMRU.Refresh();

			UpdateButtons();
		}

		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			string s = lstMRU.SelectedItem.ToString();
			int i = lstMRU.SelectedIndex;

			lstMRU.Items.RemoveAt(i);
			lstMRU.Items.Insert(i + 1, s);
			lstMRU.SelectedIndex = i + 1;
			lstMRU.Refresh();

			UpdateButtons();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			string s = lstMRU.SelectedItem.ToString();
			int i = lstMRU.SelectedIndex;
			// Save to exchange window text
			// This is so that it can be used in all future
			// dialogs that are shown. If each statement
			// is changed the appname would need to be
			// changed everywhere in the code

			string appTitle = this.Text;

			// Bring up frmEditLOCMRU
			frmEditLOCMRU frmEditLOCMRU = new frmEditLOCMRU();
			// Clear title of this form
			// Exchange title from AboutBox and frmEdit
			// This is done because when the dialog for
			// Edit shows then this dialog box appears
			// in front but with the main window behind
			// it causing it to become dark. Changing
			// the name in the title bar accomplishes
			// the same thing. This way the restore of
			// the title bar will simply restore the
			// window to it normal colors

			this.Text = "";

			frmEditLOCMRU.Text = appTitle;
			frmEditLOCMRU.lblEditItem.Text = "  Edit Item";

			// seed initial text with the selected item
			frmEditLOCMRU.txtEditItem.Text = s;

			// show the dialog
			DialogResult dr = frmEditLOCMRU.ShowDialog();

			//Handle data from dialog
			if (dr == DialogResult.OK)
			{
				s = frmEditLOCMRU.txtEditItem.Text.Trim();

				// A blank edit leaves the original item unchanged rather than clearing it.
				if(s.Length > 0)	
				{
					lstMRU.Items[i] = s;
					lstMRU.SelectedIndex = i;
				}
			}
			// Get rid of extra form
			frmEditLOCMRU.Dispose();
			// Restore Title Bar text
			this.Text = appTitle;

			// Added code here to Set Foreground on main window
			IntPtr mainWindowHwnd = FindWindow(null, this.Text);
			if (mainWindowHwnd != IntPtr.Zero)
			{
				SetForegroundWindow(mainWindowHwnd);
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string s;
			int i;
			// Save to exchage window text
			string appTitle = this.Text;

			// Insert at the selected position, or at the top if nothing is selected
			if (lstMRU.SelectedIndex < 0)
			{
				// Inserting at the selected index pushes the existing item down one place. For
				// example, adding with item 2 selected puts the new entry at 2 and the old one at
				// 3.
				i = 0;
			}
			else
			{
				i = lstMRU.SelectedIndex;
			}
			// Bring up Edit Dialog
			frmEditLOCMRU frmEditLOCMRU = new frmEditLOCMRU();
			this.Text = "";

			frmEditLOCMRU.Text = appTitle;

			// set appropriate label
			frmEditLOCMRU.lblEditItem.Text = "  Add New Item";

			// show the dialog
			DialogResult dr = frmEditLOCMRU.ShowDialog();

			//Handle data from dialog
			if (dr == DialogResult.OK)
			{
				// get text from edit field
				s = frmEditLOCMRU.txtEditItem.Text.Trim();

				// Blank or whitespace-only input is ignored, so no empty entries are added.
				if (s.Length > 0)
				{
					lstMRU.Items.Insert(i, s);
					lstMRU.SelectedIndex = i;
					// Inserting at the selected index can leave SelectedIndex as it was, and then no
					// SelectedIndexChanged updates the buttons.
					UpdateButtons();
				}
			}

			// Cleanup child form
			frmEditLOCMRU.Dispose();
			// Restore Title Bar text
			this.Text = appTitle;

			// Added code here to Set Foreground on main window
			IntPtr mainWindowHwnd = FindWindow(null, this.Text);
			if (mainWindowHwnd != IntPtr.Zero)
			{
				SetForegroundWindow(mainWindowHwnd);
			}
		}

		private void mnuFile_Popup(object sender, System.EventArgs e)
		{
			// The Export menu item is enabled only while the list has items, and this is checked
			// each time the File menu opens.
			if (lstMRU.Items.Count > 0)
			{
				mnuFileExport.Enabled = true;
			}
			else
			{
				mnuFileExport.Enabled = false;
			}
		}

		private void mnuFileExport_Click(object sender, System.EventArgs e)
		{
			// The toolbar export button calls this handler directly without going through the File
			// menu's enable check, so the empty case is handled here as well.
			if (lstMRU.Items.Count <= 0)
			{
				MessageBox.Show("No Items to export.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			else
			{
				DialogResult dr = dlgExport.ShowDialog();

				if (dr == DialogResult.OK)
				{
					// The file is written as UTF-16 to match the version 5.00 header line. The
					// false argument overwrites any existing file rather than appending.
					StreamWriter sw = new StreamWriter(dlgExport.FileName, false, Encoding.Unicode);
					try
					{
						sw.WriteLine("Windows Registry Editor Version 5.00");
						sw.WriteLine("");
						sw.WriteLine("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Calendar\\LOCMRU]");
						int max = lstMRU.Items.Count;
						for(int i = 0; i < max; i++)
						{
							// Names use the same MRU0, MRU1, … scheme as SaveToRegistry, so
							// importing the file reproduces the saved layout.
							sw.WriteLine("\"MRU" + i.ToString() + "\"=\"" + lstMRU.Items[i].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
						}
						MessageBox.Show("File successfully exported.\n\n" + dlgExport.FileName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message + " Exception caught.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					}
					finally
					{
						sw.Close();
					}
				}
			}
		}

		public void SaveToRegistry()
		{
			regKey = Registry.LocalMachine.CreateSubKey(keyName);
			
			// When the list is empty, the old values are deleted as well, so items the user removed
			// do not come back on the next start.
			if (lstMRU.Items.Count <= 0)
			{
				foreach (string valueName in regKey.GetValueNames())
				{
					regKey.DeleteValue(valueName);
				}
				regKey.Close();
			}
			else
			{
				// Clear the old items in the registry
				string[] valueNames = regKey.GetValueNames();
				// Every existing value is deleted before writing. Without this, shrinking the list
				// from 5 items to 3 would leave the old MRU3 and MRU4 in the key.
				foreach (string valueName in valueNames)
				{
					regKey.DeleteValue(valueName);
				}

			// Now add the current items to the registry

				int max = lstMRU.Items.Count;
				// A failure part-way through leaves only the values written so far, because the
				// old ones are already gone. The key is closed in every case.
				try
				{
					for (int i = 0; i < max; i++)
					{
						// Values are rewritten as MRU0, MRU1, … in list order, so the list
						// position becomes the stored order. For example, the third list item is
						// saved as MRU2.
						regKey.SetValue("MRU" + i.ToString(), lstMRU.Items[i].ToString() + '\0');
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message + " Exception caught.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
				finally
				{
					regKey.Close();
				}
			}

		}

		internal void CheckIfRegisteredVersion()
		{
			string sFile;
			string sRead = null;

			// Check path for file
			sFile = AppPath.GetAppPath() + "\\" + ApplicationName + ".lic";

			// No licence file means the unregistered mode, in which nothing is saved.
			if (!File.Exists(sFile))
			{
				IsRegisteredVersion = false;
				return;
			}

			// The final true lets a byte order mark override the Unicode default. Only the first
			// line is compared against the generated code.
			StreamReader sr = new StreamReader(sFile, Encoding.Unicode, true);
			try
			{
				sRead = sr.ReadLine();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + " Exception caught.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				sr.Close();
			}

			License l = new License(ApplicationName);
			l.GenerateCode();
			// A read failure leaves sRead null, and the version then counts as registered only if
			// that null matches regCode.
			if (sRead == l.regCode)
			{
				IsRegisteredVersion = true;
				// Remove register menu if already registered
				mnuHelp.MenuItems.Remove(mnuHelpRegistration);
			}
			else
			{
				IsRegisteredVersion = false;
			}
		}

		private void mnuHelpRegistration_Click(object sender, System.EventArgs e)
		{
			// Save to exchange window text
			// This is so that it can be used in all future
			// dialogs that are shown. If each statement
			// is changed the appname would need to be
			// changed everywhere in the code

			string appTitle = this.Text;

			// Bring up frmEditLOCMRU
			frmEditLOCMRU frmEditLOCMRU = new frmEditLOCMRU();
			// Clear title of this form
			// Exchange title from AboutBox and frmEdit
			// This is done because when the dialog for
			// Edit shows then this dialog box appears
			// in front but with the main window behind
			// it causing it to become dark. Changing
			// the name in the title bar accomplishes
			// the same thing. This way the restore of
			// the title bar will simply restore the
			// window to it normal colors

			this.Text = "";

			frmEditLOCMRU.Text = appTitle;
			frmEditLOCMRU.lblEditItem.Text = "  Registration Code";

			// show the dialog
			DialogResult dr = frmEditLOCMRU.ShowDialog();

			//Handle data from dialog
			if (dr == DialogResult.OK)
			{
				// compare to stored value
				string s = frmEditLOCMRU.txtEditItem.Text;
				License l = new License(ApplicationName);
				l.GenerateCode();

				// The entered code is stored exactly as typed, without trimming, so the next start
				// reads back the same string.
				if (s == l.regCode)
				{
					// write data to .lic file
					string sFile = AppPath.GetAppPath() + "\\" + ApplicationName + ".lic";

					// The licence file is written in the same Unicode encoding that
					// CheckIfRegisteredVersion reads.
					StreamWriter sw = new StreamWriter(sFile, false, Encoding.Unicode);
					sw.WriteLine(s);
					sw.Close();
					IsRegisteredVersion = true;
					mnuHelp.MenuItems.Remove(mnuHelpRegistration);
					MessageBox.Show("Registration successful!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show("Already registered!\0\0\0\0\0\0\n\n\n" + s, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					IsRegisteredVersion = false;
				}
			}
			// Get rid of extra form
			frmEditLOCMRU.Dispose();
			// Restore Title Bar text
			this.Text = appTitle;

			// Added code here to Set Foreground on main window
			IntPtr mainWindowHwnd = FindWindow(null, this.Text);
			if (mainWindowHwnd != IntPtr.Zero)
			{
				SetForegroundWindow(mainWindowHwnd);
			}

		}

		private void frmMainLOCMRU_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The banner label spans y = 5 to 23, so this line separates it from the list, which
			// begins at y = 28.
			e.Graphics.DrawLine(Pens.Black, 0, 23, 240, 23);
		}
	}
}
