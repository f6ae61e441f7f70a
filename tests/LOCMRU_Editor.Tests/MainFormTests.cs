/*
 * Drives the main window through its toolbar buttons and menus, then checks the list, the
 * selection, button visibility, dialog texts and the registry store after each step. Each test
 * seeds the LOCMRU key and opens the window with the unregistered warning answered. Before
 * pressing a control, it queues one answer for each dialog that the control raises, and a dialog
 * with no answer shows up as "unexpected" in Seen.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LOCMRU_Editor.Tests
{
    /// <summary>The main window's jobs, driven through its toolbar and menus.</summary>
    public class MainFormTests
    {
        [Fact]
        public void AddInsertsAtTheSelectionOrTheTopIgnoresBlanksAndStopsAtEight()
        {
            using (Harness h = Harness.Open("Office", "Home"))
            {
                string label = null;
                // The answer reads the dialog's single label before typing, so the heading is
                // captured while the dialog is open.
                h.Answer(f => { label = f.Controls.OfType<Label>().Single().Text; Harness.Type("Gym")(f); });
                h.Press(Harness.Add);
                Assert.Equal("  Add New Item", label);
                // With nothing selected, the new item goes to the top and becomes the selection.
                Assert.Equal(new[] { "Gym", "Office", "Home" }, h.Items);
                Assert.Equal(0, h.List.SelectedIndex);

                h.List.SelectedIndex = 2;
                // With index 2 selected, Park goes in at index 2, pushes Home down to 3, and stays
                // selected.
                h.Answer(Harness.Type("Park")).Press(Harness.Add);
                Assert.Equal(new[] { "Gym", "Office", "Park", "Home" }, h.Items);
                Assert.Equal(2, h.List.SelectedIndex);

                // Text of only spaces adds nothing, so the list keeps its four items.
                h.Answer(Harness.Type("   ")).Press(Harness.Add);
                Assert.Equal(4, h.Items.Length);

                // Four more adds take the list from four items to eight; Add is visible before
                // each one and hidden once the eighth is in.
                for (int i = 5; i <= 8; i++)
                {
                    Assert.True(h.Button(Harness.Add).Visible);
                    h.Answer(Harness.Type("Place " + i)).Press(Harness.Add);
                }
                Assert.Equal(8, h.Items.Length);
                Assert.False(h.Button(Harness.Add).Visible);
            }
        }

        [Fact]
        public void EditIsSeededWithTheSelectionAndKeepsItOnABlankEntry()
        {
            using (Harness h = Harness.Open("Office", "Home"))
            {
                // Edit is hidden until an item is selected.
                Assert.False(h.Button(Harness.Edit).Visible);
                h.List.SelectedIndex = 1;
                Assert.True(h.Button(Harness.Edit).Visible);

                string seeded = null;
                h.Answer(f => { seeded = f.Controls.OfType<TextBox>().Single().Text; Harness.Type("Cottage")(f); });
                h.Press(Harness.Edit);
                Assert.Equal("Home", seeded);
                Assert.Equal(new[] { "Office", "Cottage" }, h.Items);
                Assert.Equal(1, h.List.SelectedIndex);

                // A blank entry leaves the selected item as it was.
                h.Answer(Harness.Type(" ")).Press(Harness.Edit);
                Assert.Equal(new[] { "Office", "Cottage" }, h.Items);
            }
        }

        [Fact]
        public void DeleteAsksAndRemovesOnlyOnOk()
        {
            using (Harness h = Harness.Open("Office", "Home", "Gym"))
            {
                h.List.SelectedIndex = 1;
                // Cancel on the confirmation leaves all three items; the confirmation's text names
                // the selected item after a blank line.
                h.Answer(Harness.Cancel).Press(Harness.Delete);
                Assert.Equal(new[] { "Office", "Home", "Gym" }, h.Items);
                Assert.Equal("Is it OK to delete item?\n\nHome", h.Seen.Last());

                h.Answer(Harness.Ok).Press(Harness.Delete);
                Assert.Equal(new[] { "Office", "Gym" }, h.Items);
                // Delete is expected to be hidden once the item is gone.
                Assert.False(h.Button(Harness.Delete).Visible);
            }
        }

        [Fact]
        public void MoveButtonsShowOnlyWhereTheMoveIsPossible()
        {
            using (Harness h = Harness.Open("Office", "Home", "Gym"))
            {
                // Up is hidden on the first item and Down on the last; each move carries the
                // selection along with the item.
                h.List.SelectedIndex = 0;
                Assert.False(h.Button(Harness.Up).Visible);
                Assert.True(h.Button(Harness.Down).Visible);
                h.Press(Harness.Down);
                Assert.Equal(new[] { "Home", "Office", "Gym" }, h.Items);
                Assert.Equal(1, h.List.SelectedIndex);
                Assert.True(h.Button(Harness.Up).Visible);

                h.List.SelectedIndex = 2;
                Assert.False(h.Button(Harness.Down).Visible);
                h.Press(Harness.Up);
                Assert.Equal(new[] { "Home", "Gym", "Office" }, h.Items);
                Assert.Equal(1, h.List.SelectedIndex);
            }
        }

        [Fact]
        public void ReloadOnOkRereadsTheKeyAndDropsUnsavedEdits()
        {
            using (Harness h = Harness.Open("Office", "Home"))
            {
                h.Answer(Harness.Type("Gym")).Press(Harness.Add);
                // Cancel on the reload question keeps the unsaved third item. OK rereads the key,
                // which the Add never wrote to.
                h.Answer(Harness.Cancel).Press(Harness.Reload);
                Assert.Equal(3, h.Items.Length);

                h.Answer(Harness.Ok).Press(Harness.Reload);
                Assert.Equal(new[] { "Office", "Home" }, h.Items);
            }
        }

        [Fact]
        public void ExportWritesARegFileInListOrderAndRefusesAnEmptyList()
        {
            string path = Path.Combine(Path.GetTempPath(), "locmru-export-test.reg");
            File.Delete(path);
            // The key is emptied, so two Oks are queued: one for the unregistered warning and one
            // for the no-items message at load.
            Harness.Seed();
            using (Harness h = new Harness().Answer(Harness.Ok, Harness.Ok).Start())
            {
                MenuItem file = h.Main.Menu.MenuItems[0];
                MenuItem export = h.Menu("File", "Export...");
                // Popup runs the File menu's Popup handler, which must leave Export disabled while
                // the list is empty.
                Harness.Popup(file);
                Assert.False(export.Enabled);
                h.Answer(Harness.Ok).Press(Harness.Export);
                Assert.Equal("No Items to export.", h.Seen.Last());

                // After the first Add, Home is selected at index 0, so Office is inserted above it
                // and the file must list Office first and Home second.
                h.Answer(Harness.Type("Home")).Press(Harness.Add);
                h.Answer(Harness.Type("Office")).Press(Harness.Add);
                Harness.Popup(file);
                Assert.True(export.Enabled);
                // SaveAs fills the save dialog's file name box and presses Save; the Ok answers
                // the message that follows.
                h.Answer(Harness.SaveAs(path), Harness.Ok);
                export.PerformClick();
            }

            // The file is read after the harness is disposed. FF FE is the UTF-16 little-endian
            // byte order mark that Encoding.Unicode reads.
            byte[] bytes = File.ReadAllBytes(path);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2).ToArray());
            Assert.Equal(new[] {
                "Windows Registry Editor Version 5.00",
                "",
                @"[HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Calendar\LOCMRU]",
                "\"MRU0\"=\"Office\"",
                "\"MRU1\"=\"Home\"" }, File.ReadAllLines(path, Encoding.Unicode));
            File.Delete(path);
        }

        [Fact]
        public void AboutShowsTheEvaluationTextAndGivesTheTitleBack()
        {
            using (Harness h = Harness.Open("Office"))
            {
                string license = null, title = null, mainTitle = null;
                // The label at top 124 carries the licence text, and the main window's title is
                // read while the dialog is still open.
                Action<Form> about = f =>
                {
                    license = f.Controls.OfType<Label>().Single(l => l.Top == 124).Text;
                    title = f.Text;
                    mainTitle = h.Main.Text;
                    f.Controls.OfType<Button>().Single(b => b.Text == "Close").PerformClick();
                };

                h.Answer(about);
                h.Menu("Help", "About...").PerformClick();
                Assert.StartsWith("LOCMRU - Unregistered version for evaluation use.", license);
                Assert.Equal("LOCMRU Editor", title);
                // While About is open the main window's title is empty, and it comes back once
                // Close is pressed.
                Assert.Equal("", mainTitle);
                Assert.Equal("LOCMRU Editor", h.Main.Text);

                license = null;
                h.Answer(about).Press(Harness.About);
                Assert.StartsWith("LOCMRU - Unregistered", license);
            }
        }

        [Fact]
        public void ExitClosesTheWindowAndAnUnregisteredCopySavesNothing()
        {
            using (Harness h = Harness.Open("Office", "Home"))
            {
                h.Answer(Harness.Type("Gym")).Press(Harness.Add);
                h.Menu("File", "Exit").PerformClick();
                // Exit closes and disposes the window. Stored then shows only the two seeded
                // values, so Gym was never written.
                Assert.True(h.Main.IsDisposed);
            }
            Assert.Equal(new[] { "MRU0=Office", "MRU1=Home" }, Harness.Stored());
        }
    }
}
