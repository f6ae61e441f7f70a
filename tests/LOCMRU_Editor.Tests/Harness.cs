using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LOCMRU_Editor.Tests
{
    /// <summary>
    /// Drives frmMainLOCMRU as a user does: seeds the LOCMRU key in a registry store of the
    /// tests' own, shows the form, clicks its toolbar and menus, and answers each modal dialog
    /// in turn with the next queued answer. A dialog with no answer queued is cancelled and
    /// recorded as unexpected, so no test hangs.
    /// </summary>
    public sealed class Harness : Control
    {
        public const string KeyName = @"SOFTWARE\Microsoft\Calendar\LOCMRU";

        // Toolbar button tops, as the form's constructor places them.
        public const int Add = 28, Delete = 50, Edit = 72, Up = 94, Down = 116, Reload = 138, Export = 160, About = 1;

        public static readonly string LicenseFile = Path.Combine(AppPath.GetAppPath(), "LOCMRU.lic");

        static Harness()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "locmru-tests"));
        }

        /// <summary>What each dialog said, in order: a message box's text, else the form's title.</summary>
        public readonly List<string> Seen = new List<string>();

        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly Timer timer = new Timer();

        public frmMainLOCMRU Main;

        public Harness()
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal && f.Visible && answered.Add(f))
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                        if (answers.Count > 0)
                        {
                            answers.Dequeue()(f);
                        }
                        else
                        {
                            Seen.Add("unexpected");
                            f.DialogResult = DialogResult.Cancel;
                        }
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Writes the items to the key as MRU0, MRU1, ..., replacing what it held.</summary>
        public static void Seed(params string[] items)
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(KeyName))
            {
                foreach (string name in key.GetValueNames())
                {
                    key.DeleteValue(name);
                }
                for (int i = 0; i < items.Length; i++)
                {
                    key.SetValue("MRU" + i, items[i]);
                }
            }
        }

        /// <summary>The key's values as name=text, sorted by name.</summary>
        public static string[] Stored()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(KeyName))
            {
                return key.GetValueNames().OrderBy(n => n, StringComparer.Ordinal).Select(n => n + "=" + key.GetValue(n)).ToArray();
            }
        }

        /// <summary>Queues the answers to the next dialogs, in order.</summary>
        public Harness Answer(params Action<Form>[] next)
        {
            foreach (Action<Form> a in next)
            {
                answers.Enqueue(a);
            }
            return this;
        }

        /// <summary>Opens the main window as Main does; its Load runs here.</summary>
        public Harness Start()
        {
            Main = new frmMainLOCMRU();
            Main.Show();
            Application.DoEvents();
            return this;
        }

        /// <summary>Seeds the key with the items and opens the window, answering the unregistered warning.</summary>
        public static Harness Open(params string[] items)
        {
            Seed(items);
            return new Harness().Answer(Ok).Start();
        }

        public ListBox List
        {
            get { return Main.Controls.OfType<ListBox>().Single(); }
        }

        public string[] Items
        {
            get { return List.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }
        }

        public ImageButton.ImageButton Button(int top)
        {
            return Main.Controls.OfType<ImageButton.ImageButton>().Single(b => b.Top == top);
        }

        public Harness Press(int top)
        {
            InvokeOnClick(Button(top), EventArgs.Empty);
            Application.DoEvents();
            return this;
        }

        /// <summary>The menu item under the main menu's top item, e.g. Menu("Help", "About...").</summary>
        public MenuItem Menu(string top, string item)
        {
            MenuItem parent = Main.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == top);
            return parent.MenuItems.Cast<MenuItem>().SingleOrDefault(m => m.Text == item);
        }

        /// <summary>Opens a menu, as when the user taps it (its Popup handler runs).</summary>
        public static void Popup(MenuItem menu)
        {
            typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
        }

        public static void Ok(Form f)
        {
            f.DialogResult = DialogResult.OK;
        }

        public static void Cancel(Form f)
        {
            f.DialogResult = DialogResult.Cancel;
        }

        /// <summary>Enters the text in frmEditLOCMRU and presses its OK button.</summary>
        public static Action<Form> Type(string text)
        {
            return f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = text;
                f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            };
        }

        /// <summary>Saves to the path in the save dialog, as typed in its file name box.</summary>
        public static Action<Form> SaveAs(string path)
        {
            return f =>
            {
                Descendants(f).OfType<ComboBox>().Single(c => c.Text == "LOCMRU.reg").Text = path;
                Descendants(f).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            };
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c))
                {
                    yield return d;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
                if (Main != null && !Main.IsDisposed)
                {
                    Main.Close();
                    Main.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
