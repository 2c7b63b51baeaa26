/*
 * Exercises Form1 end to end through reflection: private constants give the registry key and value
 * names, private fields give the controls, and PerformClick presses the buttons. Each test writes
 * registry values with Store, opens the form, changes controls and clicks, then checks the
 * registry with Stored or the captions of the dialogs that appeared. Modal dialogs would block the
 * test thread, so every open and click goes through Answering, whose timer closes them and returns
 * their captions. The constructor clears the key first and Dispose closes a form left open, so no
 * test depends on registry state left by another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LoggingSetup.Tests
{
    /// <summary>
    /// Drives the real Form1 as Program creates it. MONO_REGISTRY_PATH gives the run a registry of
    /// its own; each test starts with the key removed.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Covers private statics and instances, so the same flags serve Const, Get and the lookup
        /// of the protected Control.OnValidating.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Names are read from Form1 itself, so the tests follow whatever key and value names the
        /// form uses.
        /// </summary>
        private static readonly string KeyName = Const("reg_key_name");
        private static readonly string DirName = Const("reg_log_dir");
        private static readonly string SizeName = Const("reg_log_size");
        private static readonly string MaskName = Const("reg_log_mask");

        /// <summary>
        /// In the order of the Levels bits, Verbose = 0x01 to Video = 0x80.
        /// </summary>
        private static readonly string[] Boxes =
            { "chkVerbose", "chkInfo", "chkWarning", "chkError", "chkMemory", "chkEvents", "chkPTZ", "chkVideo" };

        /// <summary>
        /// Each test instance gets its own new, empty temp folder, so Form1's folder checks see a
        /// directory that exists.
        /// </summary>
        private readonly string folder = NewFolder();

        private Form1 form;

        public Form1Tests()
        {
            // Passing false means a missing key is not an error, as on the first run against a
            // fresh registry.
            Registry.LocalMachine.DeleteSubKeyTree(KeyName, false);
        }

        public void Dispose()
        {
            // Tests ending in Set or Cancel have already disposed the form; this closes one still
            // shown, for example after a failed assertion.
            if (form != null && !form.IsDisposed)
            {
                form.Close();
            }
        }

        private static string Const(string name)
        {
            return (string)typeof(Form1).GetField(name, Private).GetValue(null);
        }

        private static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        private static void Store(object dir, object size, object mask)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyName))
            {
                key.SetValue(DirName, dir);
                key.SetValue(SizeName, size);
                key.SetValue(MaskName, mask);
            }
        }

        private static object Stored(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                // Yields null instead of throwing when the key is absent, so checks can run after
                // a test deleted it.
                return key == null ? null : key.GetValue(name);
            }
        }

        private T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, Private).GetValue(form);
        }

        private string CheckedBoxes()
        {
            // Lists checked boxes in bit order, so mask 0xA1 gives chkVerbose,chkEvents,chkVideo.
            return string.Join(",", Boxes.Where(name => Get<CheckBox>(name).Checked));
        }

        /// <summary>
        /// Runs the action while a timer answers every modal form it opens: message boxes with OK,
        /// others with the given answer. Returns their captions.
        /// </summary>
        private List<string> Answering(Action action, Action<Form> answer = null)
        {
            var captions = new List<string>();
            // The Windows Forms timer ticks on the UI thread only while messages are pumped, which
            // a modal dialog's own loop does, so the tick runs inside the blocking call and closes
            // the dialog from there.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Copies the open forms first, since closing a dialog during the loop changes
                // Application.OpenForms.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Form1 itself and hidden forms are skipped, so only a dialog awaiting an
                    // answer is recorded.
                    if (open != form && open.Modal && open.Visible)
                    {
                        captions.Add(open.Text);
                        (answer ?? (box => box.DialogResult = DialogResult.OK))(open);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed even when the action throws, so no timer keeps answering dialogs in a
                // later test.
                timer.Dispose();
            }
            return captions;
        }

        private List<string> Open()
        {
            form = new Form1();
            // Collects dialogs raised while the form loads, such as the warning when no key
            // exists.
            return Answering(form.Show);
        }

        private List<string> Click(string button)
        {
            return Answering(Get<Button>(button).PerformClick);
        }

        [Fact]
        public void Start_ShowsStoredValues_OrWarnsAndShowsDefaults()
        {
            // 0xA1 sets bits 0x01, 0x20 and 0x80, the first, sixth and eighth boxes.
            Store(folder, 20, 0xA1);
            Assert.Empty(Open());
            Assert.Equal(folder, Get<TextBox>("txtFolder").Text);
            Assert.Equal("20", Get<TextBox>("txtLogMegs").Text);
            Assert.Equal("chkVerbose,chkEvents,chkVideo", CheckedBoxes());
            form.Close();

            // 51 is just above the top of 50 and -1 just below zero; both must show as 0 rather
            // than the stored number.
            foreach (int size in new[] { 51, -1 })
            {
                Store(folder, size, 0);
                Open();
                Assert.Equal("0", Get<TextBox>("txtLogMegs").Text);
                form.Close();
            }

            // With no key the form warns once and falls back to a size of 30 and no levels.
            Registry.LocalMachine.DeleteSubKeyTree(KeyName);
            Assert.Equal(new[] { "Warning" }, Open());
            Assert.Equal("30", Get<TextBox>("txtLogMegs").Text);
            Assert.Equal("", CheckedBoxes());
        }

        [Fact]
        public void Set_WritesChangedValues_AsksForRestart_AndCloses()
        {
            Store(folder, 20, 0xA1);
            Open();
            string other = NewFolder();
            Get<TextBox>("txtFolder").Text = other;
            Get<TextBox>("txtLogMegs").Text = "40";
            Get<CheckBox>("chkVerbose").Checked = false;
            Get<CheckBox>("chkError").Checked = true;
            Get<CheckBox>("chkPTZ").Checked = true;

            // The mask goes from 0xA1 by clearing Verbose 0x01 and setting Error 0x08 and PTZ
            // 0x40: 0xA1 - 0x01 + 0x08 + 0x40 = 0xE8.
            Assert.Equal(new[] { "Info" }, Click("btnSet"));
            Assert.True(form.IsDisposed);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                Assert.Equal(other, key.GetValue(DirName));
                // The folder must be written as a string and the size and mask as DWORDs.
                Assert.Equal(RegistryValueKind.String, key.GetValueKind(DirName));
                Assert.Equal(40, key.GetValue(SizeName));
                Assert.Equal(RegistryValueKind.DWord, key.GetValueKind(SizeName));
                Assert.Equal(0xE8, key.GetValue(MaskName));
                Assert.Equal(RegistryValueKind.DWord, key.GetValueKind(MaskName));
            }
        }

        [Fact]
        public void Set_WithNothingChanged_WritesNothing()
        {
            Store(folder, 20, 0xA1);
            Open();
            // Any write would create the key again.
            Registry.LocalMachine.DeleteSubKeyTree(KeyName);

            // No dialog, a closed form and a still-absent key together show that Set skipped every
            // write.
            Assert.Empty(Click("btnSet"));
            Assert.True(form.IsDisposed);
            Assert.Null(Registry.LocalMachine.OpenSubKey(KeyName));
        }

        [Fact]
        public void Set_RejectsMissingFolder_AndNonNumericSize_AndStaysOpen()
        {
            Store(folder, 20, 0);
            Open();
            Get<TextBox>("txtFolder").Text = Path.Combine(folder, "missing");
            Assert.Equal(new[] { "Error" }, Click("btnSet"));
            // The stored folder is unchanged, so the rejection comes before anything is written.
            Assert.Equal(folder, Stored(DirName));
            Assert.True(form.Visible);

            Get<TextBox>("txtFolder").Text = folder;
            Get<TextBox>("txtLogMegs").Text = "ten";
            Assert.Equal(new[] { "Error" }, Click("btnSet"));
            Assert.True(form.Visible);
        }

        [Fact]
        public void SizeCheck_CancelsLeavingTheBox_OutsideZeroToFifty()
        {
            Open();
            TextBox box = Get<TextBox>("txtLogMegs");
            // Invoking the protected OnValidating raises the Validating event as leaving the box
            // would, without moving focus.
            MethodInfo onValidating = typeof(Control).GetMethod("OnValidating", Private);

            // Bad and good entries alternate, so each good one also shows the error text is
            // cleared; 0 and 50 are the inclusive bounds, while 51 and text fall outside.
            foreach (var step in new[] { new { Text = "51", Bad = true }, new { Text = "0", Bad = false },
                                         new { Text = "ten", Bad = true }, new { Text = "50", Bad = false } })
            {
                box.Text = step.Text;
                var e = new CancelEventArgs();
                onValidating.Invoke(box, new object[] { e });
                Assert.Equal(step.Bad, e.Cancel);
                Assert.Equal(step.Bad, Get<ErrorProvider>("errorProvider1").GetError(box) != "");
            }
        }

        [Fact]
        public void ViewLogFile_UsesTheTypedFolder_AndReportsAMissingLog()
        {
            // The saved folder holds a log; the typed one does not.
            File.WriteAllText(Path.Combine(folder, Const("logfile_name")), "");
            Store(folder, 20, 0);
            Open();
            Get<TextBox>("txtFolder").Text = NewFolder();

            // The error shows the button looks in the typed folder, since the saved folder holds
            // the log.
            Assert.Equal(new[] { "Error" }, Click("btnViewLog"));
            Assert.True(form.Visible);
        }

        [Fact]
        public void Cancel_ClosesWithoutWriting()
        {
            Store(folder, 20, 0);
            Open();
            Get<CheckBox>("chkError").Checked = true;
            Get<TextBox>("txtLogMegs").Text = "40";

            Assert.Empty(Click("btnCancel"));
            Assert.True(form.IsDisposed);
            // Stored values still read 0 and 20, so Cancel wrote neither the new mask nor the new
            // size.
            Assert.Equal(0, Stored(MaskName));
            Assert.Equal(20, Stored(SizeName));
        }

        [Fact]
        public void PickFolder_OpensOnTheBoxFolder_AndTakesTheChosenOne()
        {
            Open();
            var picker = Get<FolderBrowserDialog>("folderBrowserDialog1");
            string other = NewFolder();
            string openedOn = null;
            Get<TextBox>("txtFolder").Text = folder;

            // The answer runs while the picker is open, so openedOn records the path it started on
            // before that path is replaced.
            Answering(Get<Button>("btnPick").PerformClick, dialog =>
            {
                openedOn = picker.SelectedPath;
                picker.SelectedPath = other;
                dialog.DialogResult = DialogResult.OK;
            });
            Assert.Equal(folder, openedOn);
            Assert.Equal(other, Get<TextBox>("txtFolder").Text);

            // A cancelled pick must leave the box alone even though SelectedPath was changed.
            Answering(Get<Button>("btnPick").PerformClick, dialog =>
            {
                picker.SelectedPath = folder;
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(other, Get<TextBox>("txtFolder").Text);
        }
    }
}
