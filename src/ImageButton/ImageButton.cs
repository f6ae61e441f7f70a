/*
 * Draws a push button entirely by itself: every paint composes the background, image, pressed
 * outline and caption into an offscreen bitmap, then copies that bitmap to the screen in one call.
 * Mouse down and mouse up flip a single pushed flag and invalidate the control. OnPaint reads that
 * flag to choose which image to show and whether to shift the image and caption by one pixel. The
 * offscreen bitmap is created on the first paint at the client size of that moment and is released
 * in Dispose. Background erasing is suppressed because OnPaint fills the whole client area itself.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ImageButton
{
    public class ImageButton : Control
    {
        private Image pressedImg;
        private Image buttonImg;
        /// <summary>
        /// True between a mouse down and the following mouse up; OnPaint reads it to pick the
        /// pressed look.
        /// </summary>
        private bool bPushed;
        /// <summary>
        /// Back buffer reused across paints; created on demand in OnPaint and disposed in
        /// Dispose(bool).
        /// </summary>
        private Bitmap m_bmpOffscreen;
        private int m_Tag;
        private string m_Symbol;

        public Image ButtonImage
        {
            get
            {
                return this.buttonImg;
            }

            set
            {
                this.buttonImg = value;
            }
        }

        public Image PressedImage
        {
            get
            {
                return this.pressedImg;
            }

            set
            {
                this.pressedImg = value;
            }
        }

        /// <summary>
        /// The default size is 21 by 21 pixels at the parent's origin.
        /// </summary>
        public ImageButton()
        {
            this.bPushed = false;
            this.Bounds = new Rectangle(0, 0, 21, 21);
        }

        public ImageButton(int x, int y, int width, int height)
        {
            this.bPushed = false;
            this.Bounds = new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Copies the image into a new Bitmap so GetPixel can be used, and returns the colour of
        /// the top-left pixel, which OnPaint treats as the image's background colour to key out.
        /// </summary>
        private Color BackgroundImageColor(Image theImage)
        {
            Bitmap bg = new Bitmap(theImage);
            Color c = bg.GetPixel(0, 0);
            bg.Dispose();

            return c;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int xcoord;
            int ycoord;
            Rectangle rcDest;
            
            // Created only once, so its size is the client size at the first paint.
            if(this.m_bmpOffscreen == null)
            {
                this.m_bmpOffscreen = new Bitmap(this.ClientSize.Width, ClientSize.Height);
            }
            
            Graphics offscreenGraphics = Graphics.FromImage(this.m_bmpOffscreen);

            Brush bkgrnd;
            // Both branches fill with the parent's back colour, so the pressed and released states
            // share one background.
            if (!this.bPushed)
            {
                bkgrnd = new SolidBrush(base.Parent.BackColor);
            }
            else
            {
                bkgrnd = new SolidBrush(base.Parent.BackColor);
            }

            offscreenGraphics.FillRectangle(bkgrnd, this.ClientRectangle);
            bkgrnd.Dispose();
            
            // There are three image cases. With only a pressed image, it is drawn only while
            // pushed. With only a normal image, it is drawn in both states and shifted when
            // pushed. With both, the normal image shows when released and the pressed image when
            // pushed. With no images this block is skipped.
            if((this.ButtonImage != null) | (this.PressedImage != null))
            {
                if((this.ButtonImage == null) & (this.PressedImage != null))
                {
                    if(this.bPushed == true)
                    {
                        // Centres the image with integer division: a 21-pixel control and a
                        // 16-pixel image give (21 - 16) / 2 = 2, so the odd spare pixel falls on
                        // the right or bottom.
                        xcoord = (this.Width - this.PressedImage.Width) / 2;
                        ycoord = (this.Height - this.PressedImage.Height) / 2;
                        rcDest = new Rectangle(xcoord, ycoord, this.PressedImage.Width, this.PressedImage.Height);
                        ImageAttributes imageAttrib = new ImageAttributes();
                        imageAttrib.ClearColorKey();
                        offscreenGraphics.DrawImage(this.PressedImage, rcDest, 0, 0, this.PressedImage.Width, this.PressedImage.Height, GraphicsUnit.Pixel, imageAttrib);
                        imageAttrib.Dispose();
                    }
                }
                else if((this.ButtonImage != null) & (this.PressedImage == null))
                {
                    xcoord = (this.Width - this.ButtonImage.Width) / 2;
                    ycoord = (this.Height - this.ButtonImage.Height) / 2;

                    ImageAttributes imageAttrib = new ImageAttributes();
                    
                    if (this.bPushed == false)
                    {
                        imageAttrib.ClearColorKey();
                        rcDest = new Rectangle(xcoord, ycoord, this.ButtonImage.Width, this.ButtonImage.Height);
                    }
                    else
                    {
                        // Without a separate pressed image, the pressed look is the same picture
                        // moved one pixel down and right, with pixels of the top-left colour made
                        // transparent; the low and high key are the same colour, so only an exact
                        // match is keyed out.
                        imageAttrib.SetColorKey(BackgroundImageColor(this.ButtonImage), BackgroundImageColor(this.ButtonImage));
                        rcDest = new Rectangle(xcoord + 1, ycoord + 1, this.ButtonImage.Width, this.ButtonImage.Height);
                    }
                    
                    offscreenGraphics.DrawImage(this.ButtonImage, rcDest, 0, 0, this.ButtonImage.Width, this.ButtonImage.Height, GraphicsUnit.Pixel, imageAttrib);
                    imageAttrib.Dispose();
                }
                else if(this.bPushed == false)
                {
                    xcoord = (this.Width - this.ButtonImage.Width) / 2;
                    ycoord = (this.Height - this.ButtonImage.Height) / 2;
                    rcDest = new Rectangle(xcoord, ycoord, this.ButtonImage.Width, this.ButtonImage.Height);
                    ImageAttributes imageAttrib = new ImageAttributes();
                    imageAttrib.ClearColorKey();
                    offscreenGraphics.DrawImage(this.ButtonImage, rcDest, 0, 0, this.ButtonImage.Width, this.ButtonImage.Height, GraphicsUnit.Pixel, imageAttrib);
                    imageAttrib.Dispose();
                }
                else
                {
                    xcoord = (this.Width - this.PressedImage.Width) / 2;
                    ycoord = (this.Height - this.PressedImage.Height) / 2;
                    rcDest = new Rectangle(xcoord, ycoord, this.PressedImage.Width, this.PressedImage.Height);
                    ImageAttributes imageAttrib = new ImageAttributes();
                    imageAttrib.ClearColorKey();
                    offscreenGraphics.DrawImage(this.PressedImage, rcDest, 0, 0, this.PressedImage.Width, this.PressedImage.Height, GraphicsUnit.Pixel, imageAttrib);
                    imageAttrib.Dispose();
                }
            }

            // The outline uses ForeColor and is drawn only in the pushed state, after the image so
            // it stays visible.
            if (this.bPushed)
            {
                Rectangle rc = this.ClientRectangle;
                // DrawRectangle covers Width + 1 by Height + 1 pixels, so shrinking by one keeps
                // the right and bottom edges inside the client area.
                rc.Width -= 1;
                rc.Height -= 1;
                Pen outline = new Pen(this.ForeColor);
                offscreenGraphics.DrawRectangle(outline, rc);
                outline.Dispose();
            }

            // The caption is centred from its measured size and, like the single-image case, moved
            // one pixel down and right while pushed; it is drawn last among the layers so it sits
            // on top.
            if (this.Text.Length > 0)
            {
                SizeF textSize = offscreenGraphics.MeasureString(this.Text, this.Font);
                Brush textBrush = new SolidBrush(this.ForeColor);
                if (this.bPushed == false)
                {
                    offscreenGraphics.DrawString(this.Text, this.Font, textBrush, (this.ClientSize.Width - textSize.Width) / 2, (this.ClientSize.Height - textSize.Height) / 2);
                }
                else
                {
                    offscreenGraphics.DrawString(this.Text, this.Font, textBrush, (this.ClientSize.Width - textSize.Width) / 2 + 1, (this.ClientSize.Height - textSize.Height) / 2 + 1);
                }
                textBrush.Dispose();
            }

            // Copies the finished frame to the screen in one step, so partial drawing is never
            // visible.
            e.Graphics.DrawImage(this.m_bmpOffscreen, 0, 0);
            offscreenGraphics.Dispose();

            base.OnPaint(e);
        }

        /// <summary>
        /// The back buffer is released only on an explicit dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.m_bmpOffscreen != null)
            {
                this.m_bmpOffscreen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Left empty so the framework does not erase the control before OnPaint, which would
        /// flicker; OnPaint paints the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Invalidate queues a repaint to show the pressed look; the base call then raises
            // MouseDown for subscribers.
            this.bPushed = true;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.bPushed = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Declares an int Tag that hides the inherited object-typed Control.Tag.
        /// </summary>
        public int Tag
        {
            get { return m_Tag; }
            set { this.m_Tag = value; }
        }

        public string Symbol
        {
            get { return m_Symbol; }
            set { this.m_Symbol = value; }
        }
    }
}
