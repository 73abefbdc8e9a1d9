/*
 * Builds the main window in code and connects it to the log helpers. The application list shows
 * only the applications for which LogComponentHelper returns log information, and choosing one
 * loads its components into two grids through a DSLogTool. The driver grid is loaded once at start
 * and again after each save. Each save first ends the grid edit, copies the data set back into the
 * helper's objects, writes them out, and then reloads the grid. Every button runs its action
 * through NewButton, which logs any exception and shows its message in the status label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SpeechExecLogTool.DataHandling;
using SpeechExecLogTool.DataSets;
using SpeechExecLogTool.Forms.ProgressForms.Jobs;
using Zentevik.GALNENIA.SpeechExec;

namespace SpeechExecLogTool.Forms
{
    /// <summary>
    /// Main window: log levels of the selected application, driver log settings, and the output
    /// folder for the log zip, the diagnostics file and the copied configuration files.
    /// </summary>
    internal class FrmMain : Form
    {
        private readonly ComboBox cmbApplication = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly TextBox txtOutputFolder = new TextBox { Width = 400, Text = Environment.CurrentDirectory };
        private readonly DataGridView gridComponents = new DataGridView { Dock = DockStyle.Top, Height = 130, ReadOnly = true, AllowUserToAddRows = false };
        private readonly DataGridView gridSubComponents = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly DataGridView gridDrivers = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly Label lblStatus = new Label { Dock = DockStyle.Bottom, Height = 40 };

        private DSLogTool m_dsApplication;
        private DSLogTool m_dsDrivers;

        internal FrmMain()
        {
            Text = "SpeechExec Log Tool";
            ClientSize = new System.Drawing.Size(900, 600);

            var pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64 };
            pnlTop.Controls.Add(new Label { Text = "Application:", AutoSize = true });
            pnlTop.Controls.Add(cmbApplication);
            pnlTop.Controls.Add(new Label { Text = "Output folder:", AutoSize = true });
            pnlTop.Controls.Add(txtOutputFolder);
            pnlTop.Controls.Add(NewButton("Collect and zip log files", OnZipLogFiles));
            pnlTop.Controls.Add(NewButton("Write diagnostics file", OnWriteDiagnostics));
            pnlTop.Controls.Add(NewButton("Copy configuration files", OnCopyFiles));

            var tabApplication = new TabPage("Application log levels");
            tabApplication.Controls.Add(gridSubComponents);
            // Docking is laid out from the last added control to the first. So the Fill grid,
            // added earlier, takes the space left by the Top grid and the Bottom button; the same
            // holds for tabs, pnlTop and lblStatus below.
            tabApplication.Controls.Add(gridComponents);
            tabApplication.Controls.Add(NewButton("Save log levels", OnSaveLogLevels, DockStyle.Bottom));
            var tabDrivers = new TabPage("Driver logging");
            tabDrivers.Controls.Add(gridDrivers);
            tabDrivers.Controls.Add(NewButton("Save driver settings", OnSaveDriverSettings, DockStyle.Bottom));
            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(tabApplication);
            tabs.TabPages.Add(tabDrivers);

            Controls.Add(tabs);
            Controls.Add(pnlTop);
            Controls.Add(lblStatus);

            gridSubComponents.DataBindingComplete += (s, e) =>
            {
                // locked components keep their level
                foreach (DataGridViewRow row in gridSubComponents.Rows)
                    row.ReadOnly = (bool)row.Cells["C_Locked"].Value;
            };
            // the rows are saved by their component names: only the levels (and a driver's log file) are edited
            foreach (DataGridView grid in new[] { gridSubComponents, gridDrivers })
                grid.DataBindingComplete += (s, e) =>
                {
                    // Only C_LogLevel stays editable, plus C_LogFilePath on the driver grid. For
                    // C_LogFilePath on gridSubComponents the test is true && (true || false), so
                    // it becomes read-only; on gridDrivers it is true && (false || false), so it
                    // stays editable.
                    foreach (DataGridViewColumn column in ((DataGridView)s).Columns)
                        column.ReadOnly = column.Name != "C_LogLevel" && (s != gridDrivers || column.Name != "C_LogFilePath");
                };
            // The handler is attached before the list is filled, so setting SelectedIndex below
            // already loads the first application.
            cmbApplication.SelectedIndexChanged += (s, e) => ShowApplication();

            // Cast<object> turns the filtered types into the object array that AddRange takes.
            cmbApplication.Items.AddRange(Enum.GetValues(typeof(SEApplicationType)).Cast<SEApplicationType>()
                .Where(t => LogComponentHelper.I.GetSEAppLogInfoForAppType(t) != null).Cast<object>().ToArray());
            if (cmbApplication.Items.Count > 0) cmbApplication.SelectedIndex = 0;
            else lblStatus.Text = "No SpeechExec application is installed.";
            ShowDrivers();
        }

        private SEAppLogInfo SelectedAppLogInfo
        {
            // Null when nothing is selected; the save, copy and diagnostics actions handle that
            // case.
            get { return (cmbApplication.SelectedItem == null) ? null : LogComponentHelper.I.GetSEAppLogInfoForAppType((SEApplicationType)cmbApplication.SelectedItem); }
        }

        private Button NewButton(string sText, Action action, DockStyle dock = DockStyle.None)
        {
            var button = new Button { Text = sText, AutoSize = true, Dock = dock };
            button.Click += (s, e) =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // The exception is logged and shown instead of rethrown, so a failing action
                    // leaves the window running with the message in the status label.
                    Trace.LogError(ex);
                    lblStatus.Text = ex.Message;
                }
            };
            return button;
        }

        private void ShowApplication()
        {
            m_dsApplication = DSLogToolWrapper.LoadDataSet(SelectedAppLogInfo);
            // A null data set clears both grids.
            gridComponents.DataSource = m_dsApplication == null ? null : m_dsApplication.T_Components;
            gridSubComponents.DataSource = m_dsApplication == null ? null : m_dsApplication.T_SubComponents;
        }

        private void ShowDrivers()
        {
            m_dsDrivers = DSLogToolWrapper.LoadDataSet(LogComponentHelper.I.DriverLogComponents);
            gridDrivers.DataSource = m_dsDrivers.T_SubComponents;
        }

        private void OnSaveLogLevels()
        {
            SEAppLogInfo info = SelectedAppLogInfo;
            if (info == null) return;
            // EndEdit commits a cell that is still being edited, so its value reaches the data
            // table before SaveDataSet copies it into info.
            gridSubComponents.EndEdit();
            DSLogToolWrapper.SaveDataSet(m_dsApplication, info);
            // ApplicationDir ends with a backslash, so the file name is appended directly.
            string sConfigFile = info.AppInfo.ApplicationDir + Constants.SPEXEC_LOGCONFIG_FILENAME;
            SELogConfigHelper.SaveSELogConfigFile(sConfigFile, info);
            // Reloading shows the levels as they now stand in info.
            ShowApplication();
            lblStatus.Text = "Saved " + sConfigFile;
        }

        private void OnSaveDriverSettings()
        {
            gridDrivers.EndEdit();
            DSLogToolWrapper.SaveDataSet(m_dsDrivers, LogComponentHelper.I.DriverLogComponents);
            // Returns the names whose settings were not written; two failures, A and B, show as
            // "Not saved: A, B".
            string[] failed = LogComponentHelper.I.SaveDriverLogComponents();
            ShowDrivers();
            lblStatus.Text = failed.Length == 0 ? "Driver settings saved." : "Not saved: " + string.Join(", ", failed);
        }

        private void OnZipLogFiles()
        {
            // Each collected entry is cast to string, so the collection must hold only path
            // strings.
            LogFileInfo[] files = LogComponentHelper.I.CollectLogFiles(SelectedAppLogInfo).Cast<string>().Select(f => new LogFileInfo(f, null)).ToArray();
            string sZipFile = System.IO.Path.Combine(txtOutputFolder.Text, Constants.SPEXEC_LOG_FILES_ZIP_NAME);
            // If Run returns false, the status shows "Aborted."; otherwise the count shown is the
            // number of files handed to the job.
            lblStatus.Text = ZipLogFilesJob.Run(this, files, sZipFile) ? string.Format("{0} log file(s) zipped to {1}", files.Length, sZipFile) : "Aborted.";
        }

        private void OnWriteDiagnostics()
        {
            SEAppLogInfo info = SelectedAppLogInfo;
            // With no application selected, an empty application folder is passed.
            new DiagnosticsWriter(SysInfo.I).WriteDiagnosticsFile(txtOutputFolder.Text, info == null ? "" : info.AppInfo.ApplicationDir);
            lblStatus.Text = "Written " + System.IO.Path.Combine(txtOutputFolder.Text, Constants.SPEXEC_SYSTEM_INFO);
        }

        private void OnCopyFiles()
        {
            SEAppLogInfo info = SelectedAppLogInfo;
            if (info == null) return;
            int nCopied = Helper.CopyFiles(SysInfo.I, info.AppInfo, txtOutputFolder.Text);
            // When nothing is copied, the message checks whether the output folder exists to
            // explain why.
            lblStatus.Text = nCopied > 0 ? string.Format("{0} configuration file(s) copied to {1}", nCopied, txtOutputFolder.Text)
                : "No configuration file copied" + (System.IO.Directory.Exists(txtOutputFolder.Text) ? "." : ": the output folder does not exist.");
        }
    }
}
