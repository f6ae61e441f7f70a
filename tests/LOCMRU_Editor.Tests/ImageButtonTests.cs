/*
 * Checks the toolbar button's pressed look by painting it to a bitmap before and after a mouse
 * press and testing a few pixels. The mouse handlers are called directly, so no click is raised
 * and the list is left as it was.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LOCMRU_Editor.Tests
{
    public class ImageButtonTests
    {
        private static Bitmap Paint(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        private static void Mouse(Control c, string handler)
        {
            // OnMouseDown and OnMouseUp are protected on Control, so they are found by name
            // through reflection and invoked with a left press at (5, 5).
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        [Fact]
        public void ToolbarButtonLooksPressedWhileTheMouseIsDown()
        {
            using (Harness h = Harness.Open("Office"))
            {
                ImageButton.ImageButton add = h.Button(Harness.Add);
                // A 16x16 image, blue but for a white top-left pixel (the pressed look's colour key)
                Bitmap image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.Blue);
                }
                image.SetPixel(0, 0, Color.White);
                add.ButtonImage = image;
                int back = h.Main.BackColor.ToArgb();

                Mouse(add, "OnMouseDown");
                Bitmap pressed = Paint(add);
                // While pressed, the corner must be red, (3, 3) must show the form's back colour,
                // and (18, 18), one pixel past where the unpressed image ends, must still be blue.
                Assert.Equal(Color.Red.ToArgb(), pressed.GetPixel(0, 0).ToArgb());
                Assert.Equal(back, pressed.GetPixel(3, 3).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), pressed.GetPixel(18, 18).ToArgb());

                Mouse(add, "OnMouseUp");
                Bitmap normal = Paint(add);
                // Released, the white pixel shows at (2, 2), so the 16-pixel image covers 2 to 17,
                // and both (0, 0) and (18, 18) show the back colour.
                Assert.Equal(back, normal.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), normal.GetPixel(2, 2).ToArgb());
                Assert.Equal(back, normal.GetPixel(18, 18).ToArgb());
            }
        }
    }
}
