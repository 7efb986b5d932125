/*
 * Runs a Windows Forms front end for an HTTP listener: the form starts and stops the listener,
 * counts and lists the requests it reports, and keeps settings between runs. The listener gets Log
 * as a callback. Log filters each URL, puts an entry at the top of Logs and raises the replaced or
 * notreplaced counter, which updateTimer copies into the labels and the tray tooltip. At launch
 * the form is built invisible and Load restores settings and patch rows. The one-shot Firstlaunch
 * timer then sets the port, saves, starts the listener unless it is already running, and hides the
 * form. A one-second timer lists the files of a folder and shows the size change in the title, and
 * closing saves settings and deletes mods.xml.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using PS3.PROXi.Http;
using PS3.ProxyServer.GUI;

namespace PS3.PROXi.GUI
{
	public class Form1 : Form
	{
		public Form1()
		{
			this.InitializeComponent();
		}

		private void Log(string url, string extraText)
		{
			// The filter text becomes a regex: each * turns into .* and each letter y into a group
			// matching any run of characters, newlines included. An empty filter gives an empty
			// pattern, which matches every URL. Example: *.pkg becomes .*.pkg, found anywhere in
			// the URL because the pattern is not anchored.
			if (new Regex(this.txtfilter.Text.Replace("*", ".*").Replace("y", "((.|\n)*)")).Match(url).Success)
			{
				// A non-empty extraText counts as a replacement and an empty one as a miss.
				// Entries go in at index 0, so the newest is on top.
				if (extraText.Length > 0)
				{
					// For the mods.xml path only the time and tag are logged, so EntryUrl on such
					// an entry returns "[module" rather than a URL.
					if (extraText == Application.StartupPath + @"\mods.xml")
					{
						Logs.Items.Insert(0, string.Format("[{0}] [module replaced]", DateTime.Now));
						this.replaced += 1L;
					}
					else
					{
						Logs.Items.Insert(0, string.Format("[{0}] [module replaced] {1} ||| {2}", DateTime.Now, url, extraText));
						this.replaced += 1L;
					}
				}
				else
				{
					Logs.Items.Insert(0, string.Format("[{0}] [file not catched] {1}", DateTime.Now, url));
					this.notreplaced += 1L;
				}
			}
		}

		private void BtnStart_Click(object sender, EventArgs e)
		{
			// A non-null httpListener means the listener is running, so each call toggles it.
			// Stopping disposes it and clears the field.
			if (Form1.httpListener != null)
			{
				Form1.httpListener.Dispose();
				Form1.httpListener = null;
				this.btnStart.Text = "Stoped";
				this.startStopTSMI.Text = "Stoped";
				return;
			}
			// Starting requires txtip to hold an IP literal and txtport a decimal integer;
			// otherwise IPAddress.Parse or int.Parse throws FormatException, and this handler does
			// not catch it.
			System.Net.IPAddress address = System.Net.IPAddress.Parse(this.txtip.Text);
			int port = int.Parse(this.txtport.Text);
			bool simulate = false;
			bool log = true;
			bool debug = false;
			// Log is handed to the listener as its UpdataLogMsg callback.
			Form1.httpListener = new HttpListener(address, port, simulate, log, debug, new UpdataLogMsg(this.Log));
			if (Form1.httpListener != null)
			{
				Form1.httpListener.Start();
			}
			this.btnStart.Text = "Start";
			this.startStopTSMI.Text = "Start";
		}

		private void defSize(object sender, EventArgs e)
		{
			base.Width = 600;
			base.Height = 498;
		}

		private void btnMinTray_Click(object sender, EventArgs e)
		{
			// Both branches hide the form and check chkMinTray; the second one first shows the
			// tray icon so the hidden form can still be reached.
			if (this.notifyIcon.Visible)
			{
				base.Hide();
				this.chkMinTray.Checked = true;
				return;
			}
			base.Hide();
			this.notifyIcon.Visible = true;
			this.chkMinTray.Checked = true;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			this.savecfg();
		}

		/// <summary>
		/// Zeroes the stored totals and the counters that the labels show.
		/// </summary>
		private void btnCleanLogs_Click(object sender, EventArgs e)
		{
			// The stored pair is zeroed and saved at once, so the reset survives a restart.
			Properties.Settings.Default.processed = 0L;
			Properties.Settings.Default.notprossed = 0L;
			this.notreplaced = 0L;
			this.replaced = 0L;
			this.lblnotprocess.Text = this.notreplaced.ToString();
			this.lblprocess.Text = this.replaced.ToString();
			Properties.Settings.Default.Save();
		}

		private void clearLogsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Logs.Items.Clear();
		}

		/// <summary>
		/// Keeps the tray icon's visibility in step with the box. btnMinTray_Click checks the box,
		/// and that shows the icon through this handler when the state changes.
		/// </summary>
		private void chkMinTray_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkMinTray.Checked)
			{
				this.notifyIcon.Visible = true;
				return;
			}
			this.notifyIcon.Visible = false;
		}

		private void clearLogsTSMI_Click(object sender, EventArgs e)
		{
			this.Logs.Items.Clear();
		}

		private void EXIT_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show("Voulez-vous quitter ?", "Quitter", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				base.Close();
			}
		}

		private void contextMenuStrip_SHOW_Opening(object sender, CancelEventArgs e)
		{
			// Runs before the tray menu appears, so the item text matches the current visibility.
			if (base.Visible)
			{
				this.ShowForme.Text = "Cacher le Wsrv";
			}
			else
			{
				this.ShowForme.Text = "Montrer le Wsrv";
			}
		}

		private void btnCopie_Click(object sender, EventArgs e)
		{
			if (this.Logs.SelectedItem == null)
			{
				return;
			}
			string text = Form1.EntryUrl(this.Logs.SelectedItem.ToString());
			System.Windows.Forms.Clipboard.SetText(text);
		}

		/// <summary>
		/// The URL of a log entry: the text after its last "] ", up to the first space.
		/// </summary>
		private static string EntryUrl(string entry)
		{
			return entry.Substring(entry.LastIndexOf("] ") + 2).Split(' ')[0];
		}

		protected override void Dispose(bool disposing)
		{
			// httpListener is null while stopped, so this call can throw there; the empty catch
			// lets disposal continue. The field is static, so disposing any Form1 stops the shared
			// listener.
			try
			{
				Form1.httpListener.Dispose();
				Form1.httpListener = null;
			}
			catch
			{
			}
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void EXPORT_CSV_Click(object sender, EventArgs e)
		{
			// checkBox2 (exporttime) writes whole lines. When unchecked, only the URL of each line
			// (EntryUrl) is written.
			if (!this.checkBox2.Checked)
			{
				if (this.Logs.Items.Count == 0)
				{
					MessageBox.Show("Vous n'avez pas le log.", "erreur !", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					SaveFileDialog saveFileDialog2 = new SaveFileDialog();
					try
					{
						saveFileDialog2.InitialDirectory = Application.StartupPath;
						saveFileDialog2.Filter = "fichier Txt (*.txt)|*.txt";
						saveFileDialog2.Title = "EXPORT_TXT";
						if (saveFileDialog2.ShowDialog() == DialogResult.OK)
						{
							// StreamWriter creates the chosen file or overwrites an existing one.
							// Lines follow list order, so the newest entry is written first.
							StreamWriter streamWriter2 = new StreamWriter(saveFileDialog2.FileName);
							for (int i = 0; i < this.Logs.Items.Count; i++)
							{
								streamWriter2.WriteLine(Form1.EntryUrl(Convert.ToString(this.Logs.Items[i])));
							}
							streamWriter2.Close();
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
			}
			else
			{
				if (this.Logs.Items.Count == 0)
				{
					MessageBox.Show("Vous n'avez pas le log.", "erreur !", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					try
					{
						saveFileDialog.InitialDirectory = Application.StartupPath;
						saveFileDialog.Filter = "fichier Txt (*.txt)|*.txt";
						saveFileDialog.Title = "EXPORT_TXT";
						if (saveFileDialog.ShowDialog() == DialogResult.OK)
						{
							StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName);
							for (int i = 0; i < this.Logs.Items.Count; i++)
							{
								streamWriter.WriteLine(Convert.ToString(this.Logs.Items[i]));
							}
							streamWriter.Close();
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
			}
		}

		private void Form1_Closing(object sender, CancelEventArgs e)
		{
			this.savecfg();
			// mods.xml is removed on every close. Log treats that same path as a replacement's
			// extraText.
			if (File.Exists(Application.StartupPath + @"\mods.xml"))
			{
				FileInfo fileInfo = new FileInfo(Application.StartupPath + @"\mods.xml");
				fileInfo.Delete();
			}
		}

		private void byModuleListLoad_Load(object sender, EventArgs e)
		{
			this.updateTimer.Start();
			this.timeChangeText.Start();
			Control.CheckForIllegalCrossThreadCalls = false;
			this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
			this.notifyIcon.Visible = true;
			this.txtip.Text = Properties.Settings.Default.ip;
			this.txtport.Text = Properties.Settings.Default.port;
			// The setting processed feeds the not-replaced counter and notprossed the replaced
			// one. savecfg writes them back through the same labels, so the pairing round-trips
			// unchanged.
			this.lblnotprocess.Text = Properties.Settings.Default.processed.ToString();
			this.lblprocess.Text = Properties.Settings.Default.notprossed.ToString();
			this.notreplaced = Properties.Settings.Default.processed;
			this.replaced = Properties.Settings.Default.notprossed;
			this.chkload.Checked = Properties.Settings.Default.autoload;
			this.checkBox2.Checked = Properties.Settings.Default.exporttime;
			// With autoload set, the listener starts here. Firstlaunch_Tick later checks
			// httpListener so it does not toggle the listener off again.
			if (this.chkload.Checked)
			{
				this.BtnStart_Click(sender, e);
			}
			if (File.Exists(Application.StartupPath + @"\Client.bin"))
			{
				// Client.bin is read as DataSet XML. Each row of table 0 becomes a UserControl1
				// placed at i times its height; for example, the third row (i = 2) sits at Top = 2
				// * Height.
				this.dataSetpart.ReadXml(Application.StartupPath + @"\Client.bin");
				for (int i = 0; i < this.dataSetpart.Tables[0].Rows.Count; i++)
				{
					UserControl1 control = new UserControl1();
					control.textBox1.Text = this.dataSetpart.Tables[0].Rows[i]["PathOn"].ToString();
					control.textBox2.Text = this.dataSetpart.Tables[0].Rows[i]["patchCp"].ToString();
					control.Top = i * control.Height;
					control.Left = 0;
					Form1.panel4.Controls.Add(control);
				}
			}
			else
			{
				// Without the file, an empty patch table with the same two columns is created, so
				// dataSetpart always has a table 0.
				DataTable table = new DataTable("patch");
				table.Columns.Add("PathOn");
				table.Columns.Add("patchCp");
				this.dataSetpart.Tables.Add(table);
			}
		}

		/// <summary>
		/// Builds the controls. The form starts minimized, fully transparent, borderless and out of
		/// the taskbar, and Firstlaunch is enabled here with a 50 ms interval.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_LOG = new System.Windows.Forms.TabPage();
			this.lblreplaced = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblnotprocess = new System.Windows.Forms.Label();
			this.btnMinTray = new System.Windows.Forms.Button();
			this.lblprocess = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.tabPage_MODULE_LOG_ALL = new System.Windows.Forms.TabPage();
			this.Logs = new System.Windows.Forms.ListBox();
			this.contextMenuStripcopie = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EXPORT_CSV = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.clearLogsTSMI = new System.Windows.Forms.ToolStripMenuItem();
			this.txtfilter = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage_PATCH = new System.Windows.Forms.TabPage();
			Form1.panel4 = new System.Windows.Forms.Panel();
			this.settingserver = new System.Windows.Forms.GroupBox();
			this.txtport = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtip = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnCleanLogs = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.chkload = new System.Windows.Forms.CheckBox();
			this.chkMinTray = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ShowForme = new System.Windows.Forms.ToolStripMenuItem();
			this.startStopTSMI = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.EXIT = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.CopyTSMI1 = new System.Windows.Forms.ToolStripMenuItem();
			this.Stop_Start_TSMI = new System.Windows.Forms.ToolStripMenuItem();
			this.updateTimer = new System.Windows.Forms.Timer(this.components);
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
			this.txtColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.txtColumn5 = new System.Windows.Forms.DataGridViewButtonColumn();
			this.OK = new System.Windows.Forms.PictureBox();
			this.gameBase = new System.Windows.Forms.DataGridView();
			this.tvcCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tvcCol2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.timeChangeText = new System.Windows.Forms.Timer(this.components);
			this.Firstlaunch = new System.Windows.Forms.Timer(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage_LOG.SuspendLayout();
			this.tabPage_MODULE_LOG_ALL.SuspendLayout();
			this.contextMenuStripcopie.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.settingserver.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gameBase)).BeginInit();
			base.SuspendLayout();
			this.tabControl1.Controls.Add(this.tabPage_LOG);
			this.tabControl1.Controls.Add(this.tabPage_MODULE_LOG_ALL);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage_PATCH);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabControl1.Location = new System.Drawing.Point(0, -119);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(10, 129);
			this.tabControl1.TabIndex = 4;
			this.tabPage_LOG.BackColor = System.Drawing.Color.Black;
			this.tabPage_LOG.Controls.Add(this.lblreplaced);
			this.tabPage_LOG.Controls.Add(this.label3);
			this.tabPage_LOG.Controls.Add(this.lblnotprocess);
			this.tabPage_LOG.Controls.Add(this.btnMinTray);
			this.tabPage_LOG.Controls.Add(this.lblprocess);
			this.tabPage_LOG.Controls.Add(this.btnStart);
			this.tabPage_LOG.Controls.Add(this.label4);
			this.tabPage_LOG.ForeColor = System.Drawing.Color.White;
			this.tabPage_LOG.Location = new System.Drawing.Point(4, 22);
			this.tabPage_LOG.Name = "tabPage_LOG";
			this.tabPage_LOG.Size = new System.Drawing.Size(2, 103);
			this.tabPage_LOG.TabIndex = 0;
			this.tabPage_LOG.Text = "Arrêter";
			this.lblreplaced.AutoSize = true;
			this.lblreplaced.Location = new System.Drawing.Point(32, 62);
			this.lblreplaced.Name = "lblreplaced";
			this.lblreplaced.Size = new System.Drawing.Size(119, 26);
			this.lblreplaced.TabIndex = 13;
			this.lblreplaced.Text = "Téléchargement :";
			this.lblreplaced.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Times New Roman", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label3.Location = new System.Drawing.Point(17, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(149, 20);
			this.label3.TabIndex = 2;
			this.label3.Text = "Rédirection ok :";
			this.lblnotprocess.AutoSize = true;
			this.lblnotprocess.Font = new System.Drawing.Font("Times New Roman", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblnotprocess.Location = new System.Drawing.Point(168, 34);
			this.lblnotprocess.Name = "lblnotprocess";
			this.lblnotprocess.Size = new System.Drawing.Size(19, 20);
			this.lblnotprocess.TabIndex = 4;
			this.lblnotprocess.Text = "...";
			this.btnMinTray.BackColor = System.Drawing.Color.Black;
			this.btnMinTray.ForeColor = System.Drawing.Color.White;
			this.btnMinTray.Location = new System.Drawing.Point(327, 57);
			this.btnMinTray.Name = "btnMinTray";
			this.btnMinTray.Size = new System.Drawing.Size(126, 37);
			this.btnMinTray.TabIndex = 12;
			this.btnMinTray.Text = "Effacer l'Historique";
			this.btnMinTray.UseVisualStyleBackColor = false;
			this.btnMinTray.Click += new System.EventHandler(this.btnMinTray_Click);
			this.lblprocess.AutoSize = true;
			this.lblprocess.Font = new System.Drawing.Font("Times New Roman", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblprocess.Location = new System.Drawing.Point(168, 14);
			this.lblprocess.Name = "lblprocess";
			this.lblprocess.Size = new System.Drawing.Size(19, 20);
			this.lblprocess.TabIndex = 3;
			this.lblprocess.Text = "...";
			this.btnStart.BackColor = System.Drawing.Color.Black;
			this.btnStart.ForeColor = System.Drawing.Color.White;
			this.btnStart.Location = new System.Drawing.Point(459, 57);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(109, 37);
			this.btnStart.TabIndex = 1;
			this.btnStart.Text = "Stoped";
			this.btnStart.UseVisualStyleBackColor = false;
			this.btnStart.Click += new System.EventHandler(this.BtnStart_Click);
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Times New Roman", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label4.Location = new System.Drawing.Point(17, 34);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(145, 20);
			this.label4.TabIndex = 1;
			this.label4.Text = "Rédirection ko :";
			this.tabPage_MODULE_LOG_ALL.BackColor = System.Drawing.Color.Black;
			this.tabPage_MODULE_LOG_ALL.Controls.Add(this.Logs);
			this.tabPage_MODULE_LOG_ALL.Controls.Add(this.txtfilter);
			this.tabPage_MODULE_LOG_ALL.Location = new System.Drawing.Point(4, 22);
			this.tabPage_MODULE_LOG_ALL.Name = "tabPage_MODULE_LOG_ALL";
			this.tabPage_MODULE_LOG_ALL.Size = new System.Drawing.Size(2, 103);
			this.tabPage_MODULE_LOG_ALL.TabIndex = 1;
			this.tabPage_MODULE_LOG_ALL.Text = "Liste d'historique";
			this.Logs.BackColor = System.Drawing.Color.Black;
			this.Logs.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Logs.ContextMenuStrip = this.contextMenuStripcopie;
			this.Logs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Logs.ForeColor = System.Drawing.Color.White;
			this.Logs.FormattingEnabled = true;
			this.Logs.HorizontalScrollbar = true;
			this.Logs.Location = new System.Drawing.Point(0, 0);
			this.Logs.Name = "Logs";
			this.Logs.Size = new System.Drawing.Size(2, 103);
			this.Logs.TabIndex = 3;
			this.contextMenuStripcopie.Items.AddRange(new ToolStripItem[]
			{
				this.copyURLToolStripMenuItem,
				this.openURLToolStripMenuItem,
				this.EXPORT_CSV,
				this.toolStripSeparator1,
				this.clearLogsTSMI
			});
			this.contextMenuStripcopie.Name = "contextMenuStripcopie";
			this.contextMenuStripcopie.Size = new System.Drawing.Size(138, 98);
			this.copyURLToolStripMenuItem.Name = "copyURLToolStripMenuItem";
			this.copyURLToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.copyURLToolStripMenuItem.Text = "Copy URL";
			this.copyURLToolStripMenuItem.Click += new System.EventHandler(this.btnCopie_Click);
			this.openURLToolStripMenuItem.Name = "openURLToolStripMenuItem";
			this.openURLToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.openURLToolStripMenuItem.Text = "Open URL";
			this.openURLToolStripMenuItem.Visible = false;
			this.openURLToolStripMenuItem.Click += new System.EventHandler(this.openURLToolStripMenuItem_Click);
			this.EXPORT_CSV.Name = "EXPORT_CSV";
			this.EXPORT_CSV.Size = new System.Drawing.Size(137, 22);
			this.EXPORT_CSV.Text = "Export URL";
			this.EXPORT_CSV.Visible = false;
			this.EXPORT_CSV.Click += new System.EventHandler(this.EXPORT_CSV_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(134, 6);
			this.toolStripSeparator1.Visible = false;
			this.clearLogsTSMI.Name = "clearLogsTSMI";
			this.clearLogsTSMI.Size = new System.Drawing.Size(137, 22);
			this.clearLogsTSMI.Text = "Clear Logs";
			this.clearLogsTSMI.Click += new System.EventHandler(this.clearLogsTSMI_Click);
			this.txtfilter.Location = new System.Drawing.Point(209, 71);
			this.txtfilter.Name = "txtfilter";
			this.txtfilter.Size = new System.Drawing.Size(284, 20);
			this.txtfilter.TabIndex = 5;
			this.txtfilter.Visible = false;
			this.tabPage2.BackColor = System.Drawing.Color.Black;
			this.tabPage2.Controls.Add(this.settingserver);
			this.tabPage2.Controls.Add(this.btnSave);
			this.tabPage2.Controls.Add(this.btnClear);
			this.tabPage2.Controls.Add(this.btnCleanLogs);
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.Controls.Add(this.button1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(2, 103);
			this.tabPage2.TabIndex = 3;
			this.tabPage2.Text = "Configuration";
			this.tabPage_PATCH.BackColor = System.Drawing.Color.Black;
			this.tabPage_PATCH.Controls.Add(Form1.panel4);
			this.tabPage_PATCH.Name = "tabPage_PATCH";
			this.tabPage_PATCH.Text = "Patch";
			Form1.panel4.AutoScroll = true;
			Form1.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.settingserver.BackColor = System.Drawing.Color.Black;
			this.settingserver.Controls.Add(this.txtport);
			this.settingserver.Controls.Add(this.label1);
			this.settingserver.Controls.Add(this.txtip);
			this.settingserver.Controls.Add(this.label2);
			this.settingserver.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.settingserver.Location = new System.Drawing.Point(10, 7);
			this.settingserver.Name = "settingserver";
			this.settingserver.Size = new System.Drawing.Size(552, 51);
			this.settingserver.TabIndex = 11;
			this.settingserver.TabStop = false;
			this.settingserver.Text = "Configuration";
			this.txtport.ForeColor = System.Drawing.Color.Black;
			this.txtport.Location = new System.Drawing.Point(302, 20);
			this.txtport.Name = "txtport";
			this.txtport.Size = new System.Drawing.Size(233, 20);
			this.txtport.TabIndex = 10;
			this.txtport.Text = "80";
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label1.Location = new System.Drawing.Point(11, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "Adresse adress";
			this.txtip.Location = new System.Drawing.Point(78, 20);
			this.txtip.Name = "txtip";
			this.txtip.Size = new System.Drawing.Size(172, 20);
			this.txtip.TabIndex = 7;
			this.txtip.Text = "Votre IP";
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label2.Location = new System.Drawing.Point(267, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "Port";
			this.btnSave.BackColor = System.Drawing.Color.Black;
			this.btnSave.ForeColor = System.Drawing.Color.White;
			this.btnSave.Location = new System.Drawing.Point(280, 64);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(288, 29);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Enregistrer configuration";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnClear.BackColor = System.Drawing.Color.Black;
			this.btnClear.ForeColor = System.Drawing.Color.White;
			this.btnClear.Location = new System.Drawing.Point(166, 64);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(108, 29);
			this.btnClear.TabIndex = 14;
			this.btnClear.Text = "Clear Logs";
			this.btnClear.UseVisualStyleBackColor = false;
			this.btnClear.Click += new System.EventHandler(this.clearLogsToolStripMenuItem_Click);
			this.btnCleanLogs.BackColor = System.Drawing.Color.Black;
			this.btnCleanLogs.ForeColor = System.Drawing.Color.White;
			this.btnCleanLogs.Location = new System.Drawing.Point(10, 64);
			this.btnCleanLogs.Name = "btnCleanLogs";
			this.btnCleanLogs.Size = new System.Drawing.Size(150, 29);
			this.btnCleanLogs.TabIndex = 5;
			this.btnCleanLogs.Text = "Effacer l'Historique";
			this.btnCleanLogs.UseVisualStyleBackColor = false;
			this.btnCleanLogs.Click += new System.EventHandler(this.btnCleanLogs_Click);
			this.groupBox1.BackColor = System.Drawing.Color.Black;
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.chkload);
			this.groupBox1.Controls.Add(this.chkMinTray);
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.groupBox1.Location = new System.Drawing.Point(280, 15);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 10);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Option";
			this.groupBox1.Visible = false;
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(6, 49);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(133, 17);
			this.checkBox2.TabIndex = 16;
			this.checkBox2.Text = "Ajouter l'Heure aux Logs";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.chkload.AutoSize = true;
			this.chkload.Location = new System.Drawing.Point(6, 34);
			this.chkload.Name = "chkload";
			this.chkload.Size = new System.Drawing.Size(153, 17);
			this.chkload.TabIndex = 15;
			this.chkload.Text = "Démarrer Proxi au lancement";
			this.chkload.UseVisualStyleBackColor = true;
			this.chkMinTray.AutoSize = true;
			this.chkMinTray.Checked = true;
			this.chkMinTray.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkMinTray.Location = new System.Drawing.Point(6, 19);
			this.chkMinTray.Name = "chkMinTray";
			this.chkMinTray.Size = new System.Drawing.Size(108, 17);
			this.chkMinTray.TabIndex = 0;
			this.chkMinTray.Text = "Afficher le Proxi";
			this.chkMinTray.UseVisualStyleBackColor = true;
			this.chkMinTray.CheckedChanged += new System.EventHandler(this.chkMinTray_CheckedChanged);
			this.button1.BackColor = System.Drawing.Color.Black;
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(24, 114);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(10, 10);
			this.button1.TabIndex = 15;
			this.button1.Text = "Réduire";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.defSize);
			this.contextMenuStrip.Items.AddRange(new ToolStripItem[]
			{
				this.ShowForme,
				this.startStopTSMI,
				this.toolStripSeparator,
				this.EXIT
			});
			this.contextMenuStrip.Name = "contextMenuStrip1";
			this.contextMenuStrip.Size = new System.Drawing.Size(112, 76);
			this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_SHOW_Opening);
			this.ShowForme.Name = "ShowForme";
			this.ShowForme.Size = new System.Drawing.Size(111, 22);
			this.ShowForme.Text = "Montrer le Wsrv";
			this.ShowForme.Click += new System.EventHandler(this.contextMenuStrip_SHOW_Click);
			this.startStopTSMI.Name = "startStopTSMI";
			this.startStopTSMI.Size = new System.Drawing.Size(111, 22);
			this.startStopTSMI.Text = "Stoped";
			this.startStopTSMI.Click += new System.EventHandler(this.startStopTSMI_Click);
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new System.Drawing.Size(108, 6);
			this.EXIT.Name = "EXIT";
			this.EXIT.Size = new System.Drawing.Size(111, 22);
			this.EXIT.Text = "Quitter";
			this.EXIT.Click += new System.EventHandler(this.EXIT_Click);
			this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_DoubleClick);
			this.CopyTSMI1.Name = "CopyTSMI1";
			this.CopyTSMI1.Size = new System.Drawing.Size(152, 22);
			this.CopyTSMI1.Text = "Copier le nom du jeu";
			this.Stop_Start_TSMI.Name = "Stop_Start_TSMI";
			this.Stop_Start_TSMI.Size = new System.Drawing.Size(103, 22);
			this.Stop_Start_TSMI.Text = "Start";
			this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
			this.Column1.HeaderText = "Fichier";
			this.Column1.Name = "Column1";
			this.Column2.HeaderText = "Taille";
			this.Column2.Name = "Column2";
			this.Column3.HeaderText = "";
			this.Column3.Name = "Column3";
			this.txtColumn2.HeaderText = "Fichier";
			this.txtColumn2.Name = "txtColumn2";
			this.Column5.HeaderText = "Taille";
			this.Column5.Name = "Column5";
			this.txtColumn5.HeaderText = "Supprimer";
			this.txtColumn5.Name = "txtColumn5";
			this.OK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.OK.Location = new System.Drawing.Point(0, 114);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(10, 10);
			this.OK.TabIndex = 5;
			this.OK.TabStop = false;
			this.OK.Visible = false;
			this.gameBase.AllowUserToAddRows = false;
			this.gameBase.AllowUserToDeleteRows = false;
			this.gameBase.BackgroundColor = System.Drawing.Color.Black;
			this.gameBase.BorderStyle = System.Windows.Forms.BorderStyle.None;
			dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = System.Drawing.Color.Black;
			dataGridViewCellStyle.Font = new System.Drawing.Font("Times New Roman", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gameBase.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.gameBase.ColumnHeadersHeight = 20;
			this.gameBase.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gameBase.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				this.tvcCol1,
				this.tvcCol2
			});
			this.gameBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gameBase.EnableHeadersVisualStyles = false;
			this.gameBase.GridColor = System.Drawing.Color.White;
			this.gameBase.Location = new System.Drawing.Point(0, 0);
			this.gameBase.MultiSelect = false;
			this.gameBase.Name = "gameBase";
			this.gameBase.ReadOnly = true;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Times New Roman", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gameBase.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.gameBase.RowHeadersVisible = false;
			this.gameBase.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gameBase.ShowCellErrors = false;
			this.gameBase.ShowCellToolTips = false;
			this.gameBase.ShowEditingIcon = false;
			this.gameBase.ShowRowErrors = false;
			this.gameBase.Size = new System.Drawing.Size(10, 0);
			this.gameBase.TabIndex = 6;
			this.tvcCol1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
			this.tvcCol1.DefaultCellStyle = dataGridViewCellStyle3;
			this.tvcCol1.HeaderText = "Path on";
			this.tvcCol1.Name = "Path on";
			this.tvcCol1.ReadOnly = true;
			this.tvcCol2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.Black;
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
			this.tvcCol2.DefaultCellStyle = dataGridViewCellStyle4;
			this.tvcCol2.HeaderText = "Patch to";
			this.tvcCol2.Name = "tvcCol2";
			this.tvcCol2.ReadOnly = true;
			this.timeChangeText.Interval = 1000;
			this.timeChangeText.Tick += new System.EventHandler(this.timeChangeText_Tick);
			this.Firstlaunch.Enabled = true;
			this.Firstlaunch.Interval = 50;
			this.Firstlaunch.Tick += new System.EventHandler(this.Firstlaunch_Tick);
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			base.ClientSize = new System.Drawing.Size(10, 10);
			base.Controls.Add(this.gameBase);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.OK);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "byModuleListLoad";
			this.Opacity = 0.0;
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			this.Text = "PS3PROXi";
			this.TransparencyKey = System.Drawing.Color.Red;
			base.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			base.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			base.Load += new System.EventHandler(this.byModuleListLoad_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage_LOG.ResumeLayout(false);
			this.tabPage_LOG.PerformLayout();
			this.tabPage_MODULE_LOG_ALL.ResumeLayout(false);
			this.tabPage_MODULE_LOG_ALL.PerformLayout();
			this.contextMenuStripcopie.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.settingserver.ResumeLayout(false);
			this.settingserver.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.contextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.OK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gameBase)).EndInit();
			this.ResumeLayout(false);
		}

		[STAThread]
		[System.Security.SecuritySafeCritical]
		public static void Main()
		{
			Properties.EmbeddedAssemblyLoader.RegisterResourceResolver();
			Application.EnableVisualStyles();
			Application.Run(new Form1());
		}

		private void notifyIcon_DoubleClick(object sender, MouseEventArgs e)
		{
			// Toggles the form's visibility; the icon stays visible either way so the form can be
			// brought back.
			if (base.Visible)
			{
				this.Hide();
				this.notifyIcon.Visible = true;
			}
			else
			{
				base.Show();
				this.notifyIcon.Visible = true;
			}
		}

		private void openURLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Process.Start hands the extracted text to the shell, and any exception is shown in a
			// message box.
			if (this.Logs.SelectedItem != null)
			{
				try
				{
					string text = Form1.EntryUrl(this.Logs.SelectedItem.ToString());
					Process.Start(text);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void savecfg()
		{
			Properties.Settings.Default.showicon = this.notifyIcon.Visible;
			Properties.Settings.Default.ip = this.txtip.Text;
			Properties.Settings.Default.port = this.txtport.Text;
			// long.Parse reads the counters back from the label text, so the labels must hold
			// integers when this runs; updateTimer keeps them in step with the fields.
			Properties.Settings.Default.processed = long.Parse(this.lblnotprocess.Text);
			Properties.Settings.Default.notprossed = long.Parse(this.lblprocess.Text);
			Properties.Settings.Default.autoload = this.chkload.Checked;
			Properties.Settings.Default.exporttime = this.checkBox2.Checked;
			Properties.Settings.Default.Save();
		}

		private void contextMenuStrip_SHOW_Click(object sender, EventArgs e)
		{
			if (base.Visible)
			{
				this.ShowForme.Text = "Cacher le Wsrv";
				this.Hide();
			}
			else
			{
				this.ShowForme.Text = "Montrer le Wsrv";
				base.Show();
			}
		}

		private void startStopTSMI_Click(object sender, EventArgs e)
		{
			this.BtnStart_Click(sender, e);
		}

		/// <summary>
		/// Each tick shows the counters in the labels; Load starts them from the stored totals.
		/// </summary>
		private void updateTimer_Tick(object sender, EventArgs e)
		{
			// Runs at the Timer's default 100 ms interval, because no Interval is set for
			// updateTimer.
			this.lblnotprocess.Text = this.notreplaced.ToString();
			this.lblprocess.Text = this.replaced.ToString();
			this.notifyIcon.Text = "Processed : " + this.replaced.ToString() + "  Not Processed : " + this.notreplaced.ToString();
		}

		private void timeChangeText_Tick(object sender, EventArgs e)
		{
			// fileweightmax is rebuilt from zero on each tick, while fileweightmaxtrial holds the
			// previous total, so the title shows the size change since the last tick. Example:
			// totals of 500 then 700 Ko show 500 then 200, and an unchanged total shows 0.
			this.fileweightmax = 0;
			try
			{
				this.gameBase.Rows.Clear();
				// The folder path is the text of the file named here, resolved against the current
				// directory. Any exception is swallowed, leaving the grid as far as it got and the
				// title unchanged for that tick.
				string[] files = Directory.GetFiles(File.ReadAllText("dev_hdd0(exple)"));
				foreach (string text in files)
				{
					FileInfo fileInfo = new FileInfo(text);
					// Integer division means a 2047-byte file counts as 1 Ko. int.Parse throws
					// OverflowException if the quotient exceeds the int range.
					this.fileweightmax += int.Parse((fileInfo.Length / 1024L).ToString());
					this.gameBase.Rows.Add(new object[]
					{
						Path.GetFileNameWithoutExtension(text),
						(fileInfo.Length / 1024L).ToString() + "Ko"
					});
				}
				this.fileweightmax -= this.fileweightmaxtrial;
				// Replace strips the minus sign, so a shrinking folder shows the same magnitude as
				// a growing one.
				base.Text = "PS3Proxi Peso Maximum :  " + this.fileweightmax.ToString().Replace("-", "") + "- Ko";
				this.fileweightmaxtrial += this.fileweightmax;
			}
			catch
			{
			}
		}

		private void Firstlaunch_Tick(object sender, EventArgs e)
		{
			// Disabling the timer first makes this a one-shot start-up step.
			this.Firstlaunch.Enabled = false;
			try
			{
				// The port comes from the file named here and falls back to 80 if the file can't
				// be read; btnSave_Click then stores it.
				this.txtport.Text = File.ReadAllText("yoPORT-Here(999)");
			}
			catch
			{
				this.txtport.Text = "80";
			}
			this.btnSave_Click(sender, e);
			// BtnStart_Click toggles, so it is called only when autoload has not already started
			// the listener in Load.
			if (Form1.httpListener == null)
			{
				this.BtnStart_Click(sender, e);
			}
			this.Hide();
		}

		/// <summary>
		/// Runs before Main's body and before any Form1 member is used, so the registration is in
		/// place before the form is built.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		static Form1() => Properties.EmbeddedAssemblyLoader.RegisterResourceResolver();

		private System.Windows.Forms.Button btnStart;

		private System.Windows.Forms.Button button1;

		private System.Windows.Forms.Button btnMinTray;

		private System.Windows.Forms.Button btnSave;

		private System.Windows.Forms.Button btnCleanLogs;

		private System.Windows.Forms.Button btnClear;

		private System.Windows.Forms.CheckBox chkMinTray;

		private System.Windows.Forms.CheckBox chkload;

		private System.Windows.Forms.CheckBox checkBox2;

		public System.Windows.Forms.DataGridViewTextBoxColumn Column1;

		public DataGridViewTextBoxColumn Column2;

		public DataGridViewButtonColumn Column3;

		private DataGridViewTextBoxColumn txtColumn2;

		private DataGridViewTextBoxColumn Column5;

		private DataGridViewButtonColumn txtColumn5;

		private System.Windows.Forms.ContextMenuStrip contextMenuStripcopie;

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;

		private System.Windows.Forms.ToolStripMenuItem copyURLToolStripMenuItem;

		public static DataGridView dataGridView1;

		private System.Windows.Forms.ToolStripMenuItem openURLToolStripMenuItem;

		private System.Windows.Forms.GroupBox settingserver;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label lblreplaced;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.Label lblnotprocess;

		private System.Windows.Forms.Label lblprocess;

		/// <summary>
		/// Static and shared by all Form1 instances; null means stopped.
		/// </summary>
		private static HttpListener httpListener;

		private NotifyIcon notifyIcon;

		/// <summary>
		/// Raised by Log for each matching entry with empty extraText, and zeroed by
		/// btnCleanLogs_Click.
		/// </summary>
		public long notreplaced;

		private ToolStripMenuItem CopyTSMI1;

		private ToolStripMenuItem Stop_Start_TSMI;

		/// <summary>
		/// Static host for the patch rows that Load adds.
		/// </summary>
		public static Panel panel4;

		private PictureBox OK;

		/// <summary>
		/// Raised by Log for each matching entry with non-empty extraText.
		/// </summary>
		public long replaced;

		private ToolStripMenuItem ShowForme;

		private ToolStripMenuItem startStopTSMI;

		private ToolStripMenuItem EXIT;

		private ToolStripMenuItem clearLogsTSMI;

		private TabControl tabControl1;

		private TabPage tabPage_LOG;

		private TabPage tabPage_MODULE_LOG_ALL;

		private TabPage tabPage2;

		private TabPage tabPage_PATCH;

		private TextBox txtfilter;

		private TextBox txtport;

		private TextBox txtip;

		private Timer updateTimer;

		private ToolStripMenuItem EXPORT_CSV;

		private ToolStripSeparator toolStripSeparator;

		private ListBox Logs;

		private DataGridView gameBase;

		private ToolStripSeparator toolStripSeparator1;

		private IContainer components = null;

		/// <summary>
		/// The previous tick's total in Ko, which timeChangeText_Tick subtracts to report the
		/// change.
		/// </summary>
		private int fileweightmaxtrial = 0;

		private int fileweightmax = 0;

		/// <summary>
		/// Holds the patch table that Load reads from Client.bin or creates.
		/// </summary>
		private DataSet dataSetpart = new DataSet("data1416");

		private DataGridViewTextBoxColumn tvcCol1;

		private DataGridViewTextBoxColumn tvcCol2;

		private Timer timeChangeText;

		private Timer Firstlaunch;
	}
}
