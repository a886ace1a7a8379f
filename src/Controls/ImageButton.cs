/*
 * A picture box that acts as a button. Mouse events set two flags and each change repaints;
 * OnPaint then picks an image from those flags and Enabled, stretches it over the control and
 * draws Text on top. A click, real or through PerformClick, copies a DialogResult other than None
 * onto the owning form.
 */
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>A button drawn from images: NormalImage, HoverImage under the pointer, DownImage while pressed,
    /// EnabledImage while disabled; Text is drawn in ForeColor at TextLocation, -1 centring on that axis.</summary>
    public class ImageButton : PictureBox, IButtonControl
    {
        /// <summary>
        /// True between mouse enter and leave.
        /// </summary>
        private bool hover;
        /// <summary>
        /// True between mouse down and up, even if the pointer has left.
        /// </summary>
        private bool down;

        public Image NormalImage { get; set; }
        public Image HoverImage { get; set; }
        public Image DownImage { get; set; }
        public Image EnabledImage { get; set; }
        public Point TextLocation { get; set; }
        public DialogResult DialogResult { get; set; }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        private Image CurrentImage
        {
            get
            {
                // A disabled button shows EnabledImage, or NormalImage if that is null.
                if (!Enabled) return EnabledImage ?? NormalImage;
                // Pressed wins over hovered, which wins over normal, and each falls back when its
                // image is null. For example, pressed and hovered with no DownImage shows
                // HoverImage.
                return (down ? DownImage : null) ?? (hover ? HoverImage : null) ?? NormalImage;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Image image = CurrentImage;
            if (image != null)
                pe.Graphics.DrawImage(image, ClientRectangle);
            SizeF size = pe.Graphics.MeasureString(Text, Font);
            // -1 centres the text. For example, a width of 100 and a text width of 40 give x =
            // (100 - 40) / 2 = 30.
            float x = TextLocation.X == -1 ? (Width - size.Width) / 2 : TextLocation.X;
            float y = TextLocation.Y == -1 ? (Height - size.Height) / 2 : TextLocation.Y;
            using (Brush brush = new SolidBrush(ForeColor))
                pe.Graphics.DrawString(Text, Font, brush, x, y);
        }

        protected override void OnMouseEnter(EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { down = true; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { down = false; Invalidate(); base.OnMouseUp(e); }
        protected override void OnEnabledChanged(EventArgs e) { Invalidate(); base.OnEnabledChanged(e); }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            // Setting DialogResult on a form shown modally closes it.
            if (form != null && DialogResult != DialogResult.None)
                form.DialogResult = DialogResult;
            base.OnClick(e);
        }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            // This calls OnClick directly, so DialogResult is applied and Click is raised even
            // while the button is disabled.
            OnClick(EventArgs.Empty);
        }
    }
}
