/*
 * Edits logging settings kept as three values under a key in HKEY_LOCAL_MACHINE: a log folder, a
 * maximum log size in megabytes and a bit mask of logged categories. On load the form reads the
 * key into fields and fills the controls from them, or warns and shows defaults if the key cannot
 * be opened. On Set it rebuilds each value from the controls and compares it with the loaded
 * field. It writes only the values that differ, through one writable key opened on first need, and
 * asks for a restart when anything changed or the load had failed. It also offers a folder picker
 * and opens the log file in the chosen folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LoggingSetup
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fallback folder under the machine-wide application data folder, used when the key or its
        /// folder value is missing.
        /// </summary>
        private string logFolderDefault = Environment.GetFolderPath(
            Environment.SpecialFolder.CommonApplicationData) +
            @"\Dranetia\Elrevex\Logging";

        /// <summary>
        /// Key path under HKEY_LOCAL_MACHINE; the next three constants are value names in it,
        /// written as string, DWORD and DWORD.
        /// </summary>
        private const string reg_key_name = @"Software\Dranetia\ElrevexIntegration";
        private const string reg_log_dir = "LoggingDir";
        private const string reg_log_size = "MaxLogSize";
        private const string reg_log_mask = "LogMaskBits";

        private const string logfile_name = "Dranetia.log";

        private const int logMegsDefault = 30;
        /// <summary>
        /// Holds the size read at load so Set can tell whether it changed.
        /// </summary>
        private int log_megs = logMegsDefault;

        private const int maskDefault = 0;

        /// <summary>
        /// Loaded category mask; with the default 0 every check box is cleared on load, overriding
        /// the designer's checked defaults.
        /// </summary>
        private int level_mask = maskDefault;

        private string logFolder;

        /// <summary>
        /// True only once the key was opened on load; while false, Set always shows the restart
        /// notice.
        /// </summary>
        private bool registryReadSuceeded;


        /// <summary>
        /// One bit per check box, so any combination fits in one DWORD; for example Error, Warning
        /// and Info give 0x08|0x04|0x02 = 0x0E.
        /// </summary>
        private enum Levels : int
        {
            Verbose		= 0x01,
            Info		= 0x02,
            Warning		= 0x04,
            Error		= 0x08,
            Memory		= 0x10,
            Events		= 0x20,
            PTZ			= 0x40,
            Video		= 0x80,
        }

        /// <summary>
        /// Inclusive bounds used both by the Validating handler and by the range check on load.
        /// </summary>
        private const int min_log_megs = 0;
        private const int max_log_megs = 50;	// Limit the size of the file to keep everyone happy
        public Form1()
        {
            InitializeComponent();
            // Set here so the folder comparison in Set has a value even if Load cannot read the
            // key.
            logFolder = logFolderDefault;
        }

        public void DisplayError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public void DisplayWarning(string message)
        {
            MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnPick_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with the typed path so it opens there.
            this.folderBrowserDialog1.SelectedPath = this.txtFolder.Text;

            DialogResult result = this.folderBrowserDialog1.ShowDialog();

            // The text box changes only on OK with a different path; Cancel leaves typed text
            // untouched.
            if ((result == DialogResult.OK) &&
                (this.txtFolder.Text != this.folderBrowserDialog1.SelectedPath))
            {
                this.txtFolder.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Opens the key for writing at most once per Set click: a non-null reference is reused, so
        /// several changed values share one handle that the caller closes. Tries open, then create,
        /// then open again, and throws if all of them yield null.
        /// </summary>
        private void open_reg_for_write(ref RegistryKey elrevex_reg)
        {
            if (elrevex_reg != null)
            {
                return; // Already Open
            }
            // All on the LM key:
            // Try that the key already exists, in which case open it
            elrevex_reg = Registry.LocalMachine.OpenSubKey(reg_key_name, true);

            if (elrevex_reg != null)
            {
                return;
            }

            // Hasn't been installed - create it. Will fail unless running as Administrator
            elrevex_reg = Registry.LocalMachine.CreateSubKey(reg_key_name);

            if (elrevex_reg != null)
            {
                return;
            }

            // Might have been created but not have Write permissions 

            elrevex_reg = Registry.LocalMachine.OpenSubKey(reg_key_name, true);

            if (elrevex_reg != null)
            {
                return;
            }

            throw new Exception(@"Can't write to registry: " + reg_key_name + 
                                "\nPlease add this key manually or try running this " +
                                 "app \"As Administrator\".");
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            RegistryKey elrevex_reg = null;

            try
            {
                // A failed load means the stored values are unknown, so the restart notice is
                // shown even if nothing is written.
                bool needs_restart = !registryReadSuceeded;

                string folder = this.txtFolder.Text.Trim();

                // Only a changed folder is checked for existence and written.
                if (folder != logFolder)
                {
                    if (!Directory.Exists(folder))
                    {
                        throw new Exception(folder + " is not a folder");
                    }
                    needs_restart = true;

                    open_reg_for_write(ref elrevex_reg);

                    elrevex_reg.SetValue(reg_log_dir, folder, RegistryValueKind.String);
                }


                // Rebuilt from zero so cleared boxes drop their bits.
                int levels = 0;		// No levels

                if (chkError.Checked)
                    levels |= (int)Levels.Error;
                if (chkWarning.Checked)
                    levels |= (int)Levels.Warning;
                if (chkMemory.Checked)
                    levels |= (int)Levels.Memory;
                if (chkEvents.Checked)
                    levels |= (int)Levels.Events;
                if (chkPTZ.Checked)
                    levels |= (int)Levels.PTZ;
                if (chkInfo.Checked)
                    levels |= (int)Levels.Info;
                if (chkVideo.Checked)
                    levels |= (int)Levels.Video;
                if (chkVerbose.Checked)
                    levels |= (int)Levels.Verbose;

                if (levels != level_mask)
                {
                    needs_restart = true;

                    open_reg_for_write(ref elrevex_reg);

                    elrevex_reg.SetValue(reg_log_mask, levels, RegistryValueKind.DWord);
                }

                // Convert.ToInt32 throws on non-numeric text; the catch below shows that message
                // and Close is not reached.
                int num_megs = Convert.ToInt32(this.txtLogMegs.Text);

                if (num_megs != log_megs)
                {
                    needs_restart = true;

                    open_reg_for_write(ref elrevex_reg);

                    elrevex_reg.SetValue(reg_log_size, num_megs, RegistryValueKind.DWord);
                }

                // Reached only if every write succeeded; any exception skips both the notice and
                // Close.
                if (needs_restart)
                {
                    MessageBox.Show(@"You need to restart the software translator software " +
                       "(LS Communication Server etc.) for these changes to take effect",
                       "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                this.Close();
            }
            catch (Exception ex)
            {
                DisplayError(ex.Message);
            }
            finally
            {
                // Closes the handle opened by any of the writes, on success or failure.
                if (elrevex_reg != null)
                {
                    elrevex_reg.Close();
                }
            }
        }

        private void btnViewLog_Click(object sender, EventArgs e)
        {
            // Uses the text box path, not the loaded folder, so a folder not yet saved can be
            // viewed.
            string fileName = Path.Combine(txtFolder.Text, logfile_name);

            if (File.Exists(fileName))
            {
                // Process.Start is given the file path so the system opens it with its associated
                // program.
                Process.Start(fileName);
            }
            else
            {
                string message = string.Format(@"File {0} does not exist", fileName);

                MessageBox.Show(message, "Error",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Hand);
            }
        }

        private void txtLogMegs_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int megs;

            // Rejects non-integer text and values outside 0..50 inclusive; for example 51 or "abc"
            // fails, while 0 and 50 pass.
            if (!Int32.TryParse(txtLogMegs.Text, out megs)
                || (megs < min_log_megs)
                || (megs > max_log_megs)
                )
            {
                errorProvider1.SetError(this.txtLogMegs, string.Format(@"Enter an integer between {0} and {1}",
                                                                    min_log_megs,
                                                                    max_log_megs)
                    );

                // Cancelling keeps focus in the box; controls with CausesValidation false (Cancel,
                // View Log, the folder box) can still be used.
                e.Cancel = true;
            }
            else
            {
                // An empty string clears the error icon.
                errorProvider1.SetError(this.txtLogMegs, string.Empty);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is explicitly allowed whenever the dialog result is not OK.
            if (this.DialogResult != DialogResult.OK)
            {
                e.Cancel = false;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // Opened read-only, so loading does not need write access; the using block closes
                // the key.
                using (RegistryKey elrevex_reg = Registry.LocalMachine.OpenSubKey(reg_key_name, false))
                {
                    if (elrevex_reg != null)
                    {
                        // A missing value falls back to the default passed to GetValue.
                        logFolder = elrevex_reg.GetValue(reg_log_dir, 
                            logFolderDefault).ToString();

                        // TryParse leaves log_megs at 0 if the stored text is not an integer.
                        Int32.TryParse(elrevex_reg.GetValue(reg_log_size,
                            logMegsDefault).ToString(), out log_megs);
                        // Out-of-range stored sizes become min_log_megs (0), not logMegsDefault;
                        // for example a stored 80 shows as 0.
                        if ((log_megs < min_log_megs) || (log_megs > max_log_megs))
                        {
                            log_megs = min_log_megs;
                        }

                        // Unparseable mask text likewise becomes 0.
                        Int32.TryParse(elrevex_reg.GetValue(reg_log_mask, maskDefault).ToString(), out level_mask);

                        registryReadSuceeded = true;
                    }
                    else
                    {
                        // Don't give wrong info to the user, otherwise they may try and
                        // re-set the values and make them worse.
                        DisplayWarning(string.Format("Could not read {0}.\nDefault values are shown", reg_key_name));
                    }
                }
            }
            catch (Exception ex)
            {
                // After an error the controls are still filled from whatever the fields hold.
                DisplayError(ex.Message);
            }

            this.txtFolder.Text = logFolder;

            this.txtLogMegs.Text = log_megs.ToString();

            // Each box shows one bit; for example mask 0x0E checks only Error, Warning and Info.
            chkError.Checked = (level_mask & (int)Levels.Error) != 0;
            chkWarning.Checked = (level_mask & (int)Levels.Warning) != 0;
            chkMemory.Checked = (level_mask & (int)Levels.Memory) != 0;
            chkEvents.Checked = (level_mask & (int)Levels.Events) != 0;
            chkPTZ.Checked = (level_mask & (int)Levels.PTZ) != 0;
            chkInfo.Checked = (level_mask & (int)Levels.Info) != 0;
            chkVideo.Checked = (level_mask & (int)Levels.Video) != 0;
            chkVerbose.Checked = (level_mask & (int)Levels.Verbose) != 0;
        }
    }
}
