/*
 * A TextBox subclass that paints its own white background in OnPaint and calls Invalidate whenever
 * focus or the Enter/Leave state changes, and on Refresh. Each time the text changes it reads
 * PreferredSize. AnnotationsMarkControl places these boxes inside annotations as their editable
 * captions.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TempCentre.DeviceManage
{
    public class ATextBox:TextBox
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Clearing and then filling the whole client area with white gives the box a plain
            // opaque background.
            e.Graphics.Clear(Color.White);
            e.Graphics.FillRectangle(new SolidBrush(Color.White), 0, 0, Width, Height);
            Invalidate();
        }
        public ATextBox()
        {
            TextChanged += (s, e) =>
            {
                Size tempSize = PreferredSize;
            };
        }
        /// <summary>
        /// Each focus override below first runs the base handler and then invalidates, so the box
        /// is redrawn after each focus transition.
        /// </summary>
        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }
        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            this.Invalidate();
        }
        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave(e);
            this.Invalidate();
        }
        public override void Refresh()
        {
            base.Refresh();
            this.Invalidate();
        }
    }
}
