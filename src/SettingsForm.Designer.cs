namespace Bingrounder
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.RunStartup = new System.Windows.Forms.CheckBox();
            this.BingPoller = new System.Windows.Forms.Timer(this.components);
            this.SaveBingFolder = new System.Windows.Forms.TextBox();
            this.FolderBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.Styles = new System.Windows.Forms.ComboBox();
            this.Systray = new System.Windows.Forms.NotifyIcon(this.components);
            this.RightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pauseBingrounderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPreferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveBingFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SaveLocally = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.RightClickMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // RunStartup
            // 
            this.RunStartup.AutoSize = true;
            this.RunStartup.Location = new System.Drawing.Point(14, 44);
            this.RunStartup.Name = "RunStartup";
            this.RunStartup.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RunStartup.Size = new System.Drawing.Size(184, 17);
            this.RunStartup.TabIndex = 0;
            this.RunStartup.Text = "Run Binground At System Startup";
            this.RunStartup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RunStartup.UseVisualStyleBackColor = true;
            // 
            // BingPoller
            // 
            this.BingPoller.Enabled = true;
            this.BingPoller.Interval = 3600000;
            this.BingPoller.Tick += new System.EventHandler(this.BingPoller_Tick);
            // 
            // SaveBingFolder
            // 
            this.SaveBingFolder.Enabled = false;
            this.SaveBingFolder.Location = new System.Drawing.Point(163, 94);
            this.SaveBingFolder.Name = "SaveBingFolder";
            this.SaveBingFolder.Size = new System.Drawing.Size(167, 20);
            this.SaveBingFolder.TabIndex = 2;
            this.SaveBingFolder.Visible = false;
            // 
            // FolderBrowse
            // 
            this.FolderBrowse.AutoEllipsis = true;
            this.FolderBrowse.Location = new System.Drawing.Point(336, 91);
            this.FolderBrowse.Name = "FolderBrowse";
            this.FolderBrowse.Size = new System.Drawing.Size(19, 23);
            this.FolderBrowse.TabIndex = 3;
            this.FolderBrowse.Text = "...";
            this.FolderBrowse.UseVisualStyleBackColor = true;
            this.FolderBrowse.Visible = false;
            this.FolderBrowse.Click += new System.EventHandler(this.FolderBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Background Style";
            // 
            // Styles
            // 
            this.Styles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Styles.FormattingEnabled = true;
            this.Styles.Location = new System.Drawing.Point(163, 12);
            this.Styles.Name = "Styles";
            this.Styles.Size = new System.Drawing.Size(167, 21);
            this.Styles.TabIndex = 5;
            // 
            // Systray
            // 
            this.Systray.ContextMenuStrip = this.RightClickMenu;
            this.Systray.Icon = ((System.Drawing.Icon)(resources.GetObject("Systray.Icon")));
            this.Systray.Text = "Bingrounder";
            this.Systray.Visible = true;
            this.Systray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Systray_MouseDoubleClick);
            // 
            // RightClickMenu
            // 
            this.RightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pauseBingrounderToolStripMenuItem,
            this.editPreferencesToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.RightClickMenu.Name = "RightClickMenu";
            this.RightClickMenu.Size = new System.Drawing.Size(175, 76);
            // 
            // pauseBingrounderToolStripMenuItem
            // 
            this.pauseBingrounderToolStripMenuItem.Name = "pauseBingrounderToolStripMenuItem";
            this.pauseBingrounderToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.pauseBingrounderToolStripMenuItem.Text = "Pause &Bingrounder";
            this.pauseBingrounderToolStripMenuItem.Click += new System.EventHandler(this.pauseBingrounderToolStripMenuItem_Click);
            // 
            // editPreferencesToolStripMenuItem
            // 
            this.editPreferencesToolStripMenuItem.Name = "editPreferencesToolStripMenuItem";
            this.editPreferencesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.editPreferencesToolStripMenuItem.Text = "E&dit Preferences";
            this.editPreferencesToolStripMenuItem.Click += new System.EventHandler(this.editPreferencesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // SaveBingFolderDialog
            // 
            this.SaveBingFolderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // SaveLocally
            // 
            this.SaveLocally.AutoSize = true;
            this.SaveLocally.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SaveLocally.Location = new System.Drawing.Point(14, 68);
            this.SaveLocally.Name = "SaveLocally";
            this.SaveLocally.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SaveLocally.Size = new System.Drawing.Size(184, 17);
            this.SaveLocally.TabIndex = 6;
            this.SaveLocally.Text = "Save Bing Images Locally            ";
            this.SaveLocally.UseVisualStyleBackColor = true;
            this.SaveLocally.CheckedChanged += new System.EventHandler(this.SaveLocally_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(163, 128);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 157);
            this.Controls.Add(this.Styles);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SaveLocally);
            this.Controls.Add(this.RunStartup);
            this.Controls.Add(this.FolderBrowse);
            this.Controls.Add(this.SaveBingFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SettingsForm";
            this.Text = "Bingrounder Settings";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Resize += new System.EventHandler(this.SettingsForm_Resize);
            this.RightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox RunStartup;
        private System.Windows.Forms.Timer BingPoller;
        private System.Windows.Forms.TextBox SaveBingFolder;
        private System.Windows.Forms.Button FolderBrowse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox Styles;
        private System.Windows.Forms.NotifyIcon Systray;
        private System.Windows.Forms.FolderBrowserDialog SaveBingFolderDialog;
        private System.Windows.Forms.CheckBox SaveLocally;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ContextMenuStrip RightClickMenu;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editPreferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem pauseBingrounderToolStripMenuItem;
    }
}
