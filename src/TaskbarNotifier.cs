/*
 * Runs the reminder popup as a small state machine driven by one WinForms timer. Show places the
 * form just below the working area and starts Appearing. Each tick then moves the form Step pixels
 * or changes state, and the timer interval is recomputed at every change so that each phase lasts
 * about the time passed to Show. SetBackgroundBitmap must run before Show because it gives the
 * form the Size used to position it. The caller-set title and content rectangles are used both for
 * painting and for hit tests on clicks and cursor changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EZContactBook
{
    /// <summary>
    /// The birthday reminder popup: a borderless topmost window at the bottom right of the screen,
    /// drawn from a skin bitmap, with a close bitmap, a title and a text. Show slides it up, keeps
    /// it for a while and slides it down again; clicks on the title, the text and the close box
    /// raise TitleClick, ContentClick and CloseClick.
    /// </summary>
    public class TaskbarNotifier : Form
    {
        private enum State { Hidden, Appearing, Visible, Disappearing }

        private Bitmap background;
        private Bitmap closeBitmap;
        private Point closeLocation;
        private string titleText = "";
        private string contentText = "";
        private State state = State.Hidden;
        private readonly Timer timer = new Timer();
        private int timeToShow, timeToStay, timeToHide;
        /// <summary>
        /// Gives the number of pixels the popup moves on each tick while sliding up or down.
        /// </summary>
        private const int Step = 10;

        public bool TitleClickable;
        public Rectangle TitleRectangle;
        public Rectangle ContentRectangle;
        public event EventHandler TitleClick;
        public event EventHandler ContentClick;
        public event EventHandler CloseClick;

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            DoubleBuffered = true;
            timer.Tick += OnTimer;
        }

        public void SetBackgroundBitmap(string fileName, Color transparencyColor)
        {
            background = new Bitmap(fileName);
            // The form takes the bitmap's size, and the pixels of transparencyColor become
            // see-through.
            Size = background.Size;
            TransparencyKey = transparencyColor;
        }

        public void SetCloseBitmap(string fileName, Color transparencyColor, Point position)
        {
            closeBitmap = new Bitmap(fileName);
            // Pixels of transparencyColor in the close image are not drawn.
            closeBitmap.MakeTransparent(transparencyColor);
            closeLocation = position;
        }

        private Rectangle CloseRectangle
        {
            // Without a close bitmap the rectangle is empty, so no click or hover ever hits it.
            get { return closeBitmap == null ? Rectangle.Empty : new Rectangle(closeLocation, closeBitmap.Size); }
        }

        /// <summary>Shows the popup: it appears over timeToShow ms, stays timeToStay ms and
        /// disappears over timeToHide ms.</summary>
        public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
        {
            titleText = title;
            contentText = content;
            this.timeToShow = timeToShow;
            this.timeToStay = timeToStay;
            this.timeToHide = timeToHide;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The popup starts just below the working area at its right edge, which puts it out of
            // view.
            Location = new Point(area.Right - Width, area.Bottom);
            Invalidate();
            // If the popup is already appearing, visible or disappearing, it skips the slide,
            // jumps to fully shown with the new text, and restarts the stay time.
            if (state == State.Hidden)
            {
                base.Show();
                state = State.Appearing;
                // This sets the time per step; for example, timeToShow 500 and Height 200 give
                // 500*10/200 = 25 ms for each of 20 steps of 10 pixels, about 500 ms in all. The
                // Math.Max guards avoid a division by zero and an interval of zero.
                timer.Interval = Math.Max(1, timeToShow * Step / Math.Max(1, Height));
            }
            else
            {
                state = State.Visible;
                Top = area.Bottom - Height;
                timer.Interval = Math.Max(1, timeToStay);
            }
            timer.Start();
        }

        private void OnTimer(object sender, EventArgs e)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            switch (state)
            {
                case State.Appearing:
                    // The move is clamped so the last step stops exactly at the bottom of the
                    // working area.
                    Top = Math.Max(area.Bottom - Height, Top - Step);
                    if (Top <= area.Bottom - Height)
                    {
                        state = State.Visible;
                        timer.Interval = Math.Max(1, timeToStay);
                    }
                    break;
                case State.Visible:
                    // While the cursor is over the popup it stays, and the check is repeated every
                    // timeToStay ms.
                    if (Bounds.Contains(Cursor.Position)) break;
                    state = State.Disappearing;
                    // Sliding down uses the same per-step formula with timeToHide.
                    timer.Interval = Math.Max(1, timeToHide * Step / Math.Max(1, Height));
                    break;
                case State.Disappearing:
                    Top += Step;
                    // Once the top reaches the bottom of the working area, the popup is out of
                    // view and is hidden.
                    if (Top >= area.Bottom) HidePopup();
                    break;
            }
        }

        /// <summary>
        /// The timer is stopped first so no further tick moves a hidden form, and the Hidden state
        /// lets the next Show slide in again.
        /// </summary>
        private void HidePopup()
        {
            timer.Stop();
            state = State.Hidden;
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (background != null) e.Graphics.DrawImage(background, 0, 0, background.Width, background.Height);
            if (closeBitmap != null) e.Graphics.DrawImage(closeBitmap, CloseRectangle);
            // The title font is derived from the form's font and disposed after drawing; a
            // clickable title is drawn underlined in blue.
            using (Font titleFont = new Font(Font, TitleClickable ? FontStyle.Bold | FontStyle.Underline : FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, titleText, titleFont, TitleRectangle, TitleClickable ? Color.Blue : Color.Black, TextFormatFlags.Left | TextFormatFlags.WordBreak);
            TextRenderer.DrawText(e.Graphics, contentText, Font, ContentRectangle, Color.Black, TextFormatFlags.Left | TextFormatFlags.WordBreak);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The hand cursor is shown over each area that reacts to a click.
            bool link = CloseRectangle.Contains(e.Location) || ContentRectangle.Contains(e.Location) || (TitleClickable && TitleRectangle.Contains(e.Location));
            Cursor = link ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // When areas overlap, the close box wins over the title, and the title wins over the
            // content.
            if (CloseRectangle.Contains(e.Location))
            {
                // The popup is hidden before CloseClick is raised, so handlers see it already
                // closed.
                HidePopup();
                if (CloseClick != null) CloseClick(this, EventArgs.Empty);
            }
            else if (TitleClickable && TitleRectangle.Contains(e.Location))
            {
                if (TitleClick != null) TitleClick(this, EventArgs.Empty);
            }
            else if (ContentRectangle.Contains(e.Location))
            {
                if (ContentClick != null) ContentClick(this, EventArgs.Empty);
            }
        }
    }
}
