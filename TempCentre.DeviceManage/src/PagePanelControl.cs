/*
 * A WinForms panel that lets the user drag out rectangles over itself and its child controls and
 * turns each drag into an annotation mark. A press records the start point and draws a reversible
 * frame. Each move erases the old frame and draws the new one. Release clears the frame, repaints
 * and raises OnMDrag for drags longer than 10 pixels, and the constructor's own OnMDrag handler
 * builds an AnnotationsMark and hosts it through AddAnnotMark. Dragging only happens while OpType
 * is above zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TempCentre.DeviceManage
{
    public class PagePanelControl : Panel
    {
        /// <summary>
        /// downRectangle is the 1x1 anchor of the current drag, and every move derives the new
        /// frame from it. Because DrawReversibleFrame inverts pixels, lastRectangle must hold the
        /// frame last drawn so that drawing it again erases it.
        /// </summary>
        private Rectangle downRectangle;
        private Rectangle lastRectangle;
        private IContainer components = null;

        public PagePanelControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            Marks = new List<AnnotationsMark>();
            MouseDown += (sender, e) =>
            {
                // mDragP is kept in this panel's client coordinates; later steps use it for the
                // frame size and the drag distance.
                mDragP = PointToClient(Cursor.Position);
                if (OpType > 0)
                {
                    if (TopLevelControl != null)
                    {
                        // The frame anchor is placed in the top-level window's client coordinates,
                        // shifted down 22 pixels.
                        var curPoint = TopLevelControl.PointToClient(PointToScreen(mDragP));
                        curPoint.Y += 22;
                        downRectangle = new Rectangle(curPoint.X, curPoint.Y, 1, 1);
                        downRectangle.Offset(0, 0);
                        ControlPaint.DrawReversibleFrame(downRectangle, Color.White, FrameStyle.Thick);
                        lastRectangle = downRectangle;
                    }
                }
            };
            // This mirrors MouseDown for presses that land on child controls. It reads
            // Cursor.Position rather than the child's point, so the start is still in this panel's
            // coordinates.
            PMouseDown += (sender, e) =>
            {
                mDragP = PointToClient(Cursor.Position);
                if (OpType > 0)
                {
                    if (TopLevelControl != null)
                    {
                        var curPoint = TopLevelControl.PointToClient(PointToScreen(mDragP));
                        curPoint.Y += 22;
                        downRectangle = new Rectangle(curPoint.X, curPoint.Y, 1, 1);
                        downRectangle.Offset(0, 0);
                        ControlPaint.DrawReversibleFrame(downRectangle, Color.White, FrameStyle.Thick);
                        lastRectangle = downRectangle;
                    }
                }
            };
            MouseUp += (sender, e) =>
            {
                var mDragP2 = PointToClient(Cursor.Position);
                lastRectangle.Size = new Size(0, 0);
                ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Thick);
                AnnotMarkRefesh();
                // The squared distance must exceed 100, which means more than 10 pixels. Moving 6
                // right and 8 down gives 36+64=100 and adds nothing, while 7 and 8 gives 113 and
                // raises OnMDrag. OnMDrag has a subscriber because the constructor attaches one
                // below.
                if (OpType > 0 && ((mDragP2.X - mDragP.X) * (mDragP2.X - mDragP.X) + (mDragP2.Y - mDragP.Y) * (mDragP2.Y - mDragP.Y) > 100))
                {
                    OnMDrag.Invoke(sender, new MDragEventArgs { S = mDragP, E = mDragP2 });
                }
            };
            // This mirrors MouseUp for releases forwarded from child controls.
            PMouseUp += (sender, e) =>
            {
                var mDragP2 = PointToClient(Cursor.Position);
                lastRectangle.Size = new Size(0, 0);
                ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Thick);
                AnnotMarkRefesh();
                if (OpType > 0 && ((mDragP2.X - mDragP.X) * (mDragP2.X - mDragP.X) + (mDragP2.Y - mDragP.Y) * (mDragP2.Y - mDragP.Y) > 100))
                {
                    OnMDrag.Invoke(sender, new MDragEventArgs { S = mDragP, E = mDragP2 });
                }
            };
            // The old frame is redrawn to erase it, then a new one is drawn from the anchor with
            // size equal to the pointer's displacement. That size is negative when dragging up or
            // left.
            MouseMove += (sender, e) =>
            {
                if (OpType > 0)
                    if (e.Button == MouseButtons.Left)
                    {
                        var curPoint = PointToClient(Cursor.Position);
                        ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Thick);
                        var curPoint2 = downRectangle;
                        curPoint2.Size = new Size(curPoint.X - mDragP.X, curPoint.Y - mDragP.Y);
                        ControlPaint.DrawReversibleFrame(curPoint2, Color.White, FrameStyle.Thick);
                        lastRectangle = curPoint2;
                    }
            };
            // There is no button check here because InitSubControllEvent only forwards moves made
            // with the left button.
            PMouseMove += (sender, e) =>
            {
                if (OpType > 0)
                {
                    var curPoint = PointToClient(Cursor.Position);
                    ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Thick);
                    var curPoint2 = downRectangle;
                    curPoint2.Size = new Size(curPoint.X - mDragP.X, curPoint.Y - mDragP.Y);
                    ControlPaint.DrawReversibleFrame(curPoint2, Color.White, FrameStyle.Thick);
                    lastRectangle = curPoint2;
                }
            };
            OnMDrag += (sender, e) =>
            {
                var mDragP = e.S;
                var mDragP2 = e.E;
                // Rect is normalised from the two corners. For S=(50,40) and E=(20,70) this gives
                // Rect (20,40,30,30).
                var am = new AnnotationsMark
                {
                    Content = "",
                    Title = "",
                    OpType = OpType,
                    Enable = true,
                    Rect = new RectangleF(Math.Min(mDragP.X, mDragP2.X), Math.Min(mDragP.Y, mDragP2.Y), Math.Abs(mDragP.X - mDragP2.X), Math.Abs(mDragP.Y - mDragP2.Y))
                };
                // StartP records the drag direction: the 2 bit is set for a leftward drag and the
                // 1 bit for an upward one. The example above sets only 2.
                if (mDragP.X > mDragP2.X)
                    am.StartP |= 2;
                if (mDragP.Y > mDragP2.Y)
                    am.StartP |= 1;
                AddAnnotMark(am);
            };
        }
        /// <summary>
        /// 0x0014 is WM_ERASEBKGND; swallowing it means the background is painted only during
        /// WM_PAINT.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //屏蔽掉控件的背景擦除消息
            if (m.Msg == 0x0014)
                return;
            base.WndProc(ref m);
        }
        public event PMouseEventHandler PMouseDown;

        public event PMouseEventHandler PMouseUp;

        public event PMouseEventHandler PMouseMove;

        /// <summary>
        /// This event is static, so it is shared by every instance. AddAnnotMark invokes it
        /// unchecked, which means a handler must be attached before any mark is added.
        /// </summary>
        public static event AnnotEventHandler OnAnnotChange;
        //注册到该控件上可能会包含的有其他控件
        public void InitSubControllEvent(Control.ControlCollection cs)
        {
            // The method walks the whole child tree recursively. Calling it twice on the same
            // controls attaches duplicate handlers.
            foreach (Control subc in cs)
            {
                subc.MouseDown += (sender, e) => { if (e.Button == MouseButtons.Left) PMouseDown.Invoke(sender, e.Location); };
                subc.MouseUp += (sender, e) => { if (e.Button == MouseButtons.Left) PMouseUp.Invoke(sender, e.Location); };
                if (subc.Controls.Count > 0)
                {
                    InitSubControllEvent(subc.Controls);
                }
                subc.MouseMove += (sender, e) => { if (e.Button == MouseButtons.Left) PMouseMove.Invoke(sender, e.Location); };
            }
        }

        /// <summary>
        /// Marks loaded in bulk are not editable, and OnAnnotChange fires once per mark.
        /// </summary>
        public void AddAnnotMark(List<AnnotationsMark> ams)
        {
            foreach (AnnotationsMark am in ams)
            {
                AddAnnotMark(am, false);
            }
        }

        public void AddAnnotMark(AnnotationsMark am, bool canedit = true)
        {
            var amc = new AnnotationsMarkControl(am, canedit);
            // The control takes its position and size from Rect; ToSize truncates fractional
            // sizes.
            amc.Location = AnnotationsMarkUtils.ToPoint(am.Rect.Location);
            amc.Size = am.Rect.Size.ToSize();
            Controls.Add(amc);
            amc.BringToFront();
            Marks.Add(am);
            // The newest mark becomes the current selection.
            CurAnnot = amc;
            amc.Click += (s, e) =>
            {
                // Both the previous and the new current control are invalidated so each repaints
                // its selection state.
                if (CurAnnot != null) CurAnnot.Invalidate();
                CurAnnot = amc;
                CurAnnot.Focus();
                CurAnnot.Invalidate();
            };
            amc.LostFocus += (s, e) => CurAnnot.Invalidate();
            amc.GotFocus += (s, e) =>
            {
                if (CurAnnot != null) CurAnnot.Invalidate();
                CurAnnot = amc;
                CurAnnot.Invalidate();
            };
            amc.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete)
                {
                    // Pressing Delete gives focus back to the panel and hides the control, but the
                    // control stays in Controls. Only its mark is dropped from Marks.
                    Focus();
                    amc.Visible = false;
                    Marks.Remove(amc.Mark);
                    CurAnnot = null;
                    OnAnnotChange.Invoke();
                }
            };
            OnAnnotChange.Invoke();
        }
        public void AnnotMarkRefesh()
        {
            // Passing true also repaints the hosted mark controls.
            Invalidate(true);
        }

        /// <summary>
        /// A value of zero or less disables dragging. The value is copied into each new mark.
        /// </summary>
        public int OpType { get; set; }

        Point mDragP { get; set; }

        public event MDragEventHandler OnMDrag;
        public List<AnnotationsMark> Marks { get; set; }
        public AnnotationsMarkControl CurAnnot { get; set; }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The background is forced to white on every paint.
            BackColor = Color.White;
        }

        /// <summary>
        /// The method disposes the designer container, if one was created, before the base cleanup
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
