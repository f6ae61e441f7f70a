/*
 * Checks that the main list gives up height while the edit dialog is open and gets it back once
 * the dialog closes.
 */
using Xunit;

namespace LOCMRU_Editor.Tests
{
    public class InputPanelTests
    {
        [Fact]
        public void ListShrinksWhileTheEditDialogRaisesTheInputPanel()
        {
            using (Harness h = Harness.Open("Office"))
            {
                int full = h.List.Height;
                int open = 0;
                // The height is read inside the answer, while the dialog is still showing.
                h.Answer(f => { open = h.List.Height; Harness.Type("Home")(f); });
                h.Press(Harness.Add);

                Assert.InRange(open, 1, full - 1);
                Assert.Equal(full, h.List.Height);
                Assert.Equal(new[] { "Home", "Office" }, h.Items);
            }
        }
    }
}
