/*
 * Shows one annotation mark as an overlay control that can be moved and resized: a marker box, an
 * ellipse, a highlighter, a text box or an arrow with a caption. It keeps the mark's rectangle and
 * text in step with the control. The constructor sizes the control from Mark.Rect and picks colour
 * and alpha by OpType. For the text-box and arrow types it also adds an ATextBox child, whose
 * edits are written back to Mark.Content. OnPaint draws the shape for OpType. During a left-button
 * drag, the mouse handlers either resize the control directly or draw a screen frame that
 * MyMouseUp turns into a move. SetMark then copies the new bounds into the mark and raises the
 * shared static OnAnnotChange event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// 标注控件
    /// </summary>
    [ToolboxBitmap(typeof(AnnotationsMarkControl))]
    public class AnnotationsMarkControl : UserControl
    {
        /// <summary>
        /// Width in pixels of the edge zone that MousePointPosition treats as a resize handle
        /// rather than the drag area.
        /// </summary>
        private const int Band = 5;//设置控件边缘的宽度
        /// <summary>
        /// MyMouseMove clamps Width back to this value after any resize step.
        /// </summary>
        private const int MinWidth = 20;//设置控件的最小宽度
        private const int MinHeight = 20;//设置控件的最小高度
        //存储鼠标移动到控件的边缘或者按下的鼠标在控件上的拖动的常量
        enum EnumMousePointPosition
        {
            MouseSizeNone,
            MouseSizeRight,
            MouseSizeLeft,
            MouseSizeBottom,
            MouseSizeTop,
            MouseSizeTopLeft,
            MouseSizeTopRight,
            MouseSizeBottomLeft,
            MouseSizeBottomRight,
            MouseDrag
        }
        /// <summary>
        /// Zone found by the latest hover hit-test in MyMouseMove. Mouse-down, mouse-move with the
        /// button held, and mouse-up all branch on it, so it only changes while no button is
        /// pressed.
        /// </summary>
        private EnumMousePointPosition m_MousePointPosition;
        /// <summary>
        /// Point where the button went down. Top and left resizing measure against this fixed
        /// point, because moving the control's origin keeps the cursor at the same local position.
        /// </summary>
        private Point p;
        /// <summary>
        /// Last mouse position seen during a bottom or right resize. It is updated on every move,
        /// so each step adds only the new delta.
        /// </summary>
        private Point p1;
        private Point downPoint;
        /// <summary>
        /// Control bounds in screen coordinates at mouse-down. Drag frames are this rectangle
        /// offset by the mouse travel.
        /// </summary>
        private Rectangle downRectangle;
        /// <summary>
        /// Frame most recently drawn with DrawReversibleFrame. It must be drawn again, which erases
        /// it, before the next frame is drawn or the drag ends.
        /// </summary>
        private Rectangle lastRectangle;
        /// <summary>
        /// This event is static, so one subscriber list is shared by every annotation control. It
        /// is raised after Content changes in a caption box and after SetMark detects new bounds.
        /// </summary>
        public static event AnnotEventHandler OnAnnotChange;
        /// <summary>
        /// Convenience constructor that passes 200 as Alpha. Every OpType case in the main
        /// constructor, except Highlighter and the default branch, sets its own alpha anyway.
        /// </summary>
        public AnnotationsMarkControl(AnnotationsMark mark, bool canedit = false)
            : this(200, mark, canedit)
        {
        }
        private bool _transparentBG = true;
        private int _alpha = 125;
        /// <summary>
        /// The mark must be non-null, because its Rect is read at once to size the control. When
        /// canedit is false, any caption box starts disabled and can be enabled later by a
        /// double-click.
        /// </summary>
        public AnnotationsMarkControl(int Alpha, AnnotationsMark mark, bool canedit)
        {
            // With AllPaintingInWmPaint and Opaque, the background is not erased. Only OnPaint
            // draws, so what lies behind the transparent window stays visible where nothing is
            // painted.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            CreateControl();
            _alpha = Alpha;//批注2021-08-17 此设置放于此处是因为在创建文本框 会调用修改。其余情况无需设置
            Mark = mark;
            Size = Mark.Rect.Size.ToSize();
            switch (Mark.OpType)
            {
                case AnnotationsOperationType.TextField:
                    BackColor = Color.Red;
                    _alpha = 200;
                    break;
                case AnnotationsOperationType.Marker:
                    BackColor = Color.Red;
                    _alpha = 200;
                    break;
                case AnnotationsOperationType.Ellipse:
                    BackColor = Color.Red;
                    _alpha = 200;
                    break;
                // The text-box type paints opaquely (_transparentBG false). It fills the control
                // with a borderless multiline ATextBox inset 2 px on every side.
                case AnnotationsOperationType.TextBox:
                    BackColor = Color.Red;
                    _alpha = 255;
                    _transparentBG = false;
                    ATextBox tb4 = new ATextBox();
                    // Worked example: a 200x100 control gives a 196x96 box at (2,2). Anchoring on
                    // all four sides then keeps that inset when the control is resized.
                    tb4.Size = new Size(Size.Width - 4, Size.Height - 4);
                    tb4.Location = new Point(2, 2);
                    tb4.Dock = DockStyle.None;
                    tb4.BorderStyle = BorderStyle.None;
                    tb4.ForeColor = Color.Red;
                    tb4.BackColor = Color.White;
                    tb4.Multiline = true;
                    tb4.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
                    tb4.Text = mark.Content;
                    tb4.Enabled = false;
                    if (canedit)
                    {
                        tb4.Enabled = true;
                    }
                    // Losing focus disables the box again, stores its text in Mark.Content and
                    // notifies listeners through OnAnnotChange.
                    tb4.LostFocus += (e, s) =>
                    {
                        tb4.Enabled = false;
                        tb4.Invalidate();
                        Mark.Content = tb4.Text;
                        OnAnnotChange();
                        tb4.Invalidate();
                    };
                    // Double-clicking the annotation re-enables the caption for editing, whatever
                    // canedit was at construction.
                    DoubleClick += (s, e) =>
                    {
                        tb4.Enabled = true;
                        tb4.BackColor = Color.White;
                        tb4.Invalidate();
                    };
                    tb4.GotFocus += (s, e) => tb4.Invalidate();
                    tb4.TextChanged += (s, e) =>
                    {
                    };
                    Controls.Add(tb4);
                    tb4.BringToFront();
                    break;
                // The arrow type shows a caption box half as wide as the control. The box sits in
                // the corner chosen by Mark.StartP, and OnPaint draws an arrow from the opposite
                // corner to it.
                case AnnotationsOperationType.ArrowLine:
                    BackColor = Color.Red;
                    _alpha = 200;
                    ATextBox arrowTb = new ATextBox();
                    arrowTb.Width = Width / 2;
                    arrowTb.Dock = DockStyle.None;
                    arrowTb.BorderStyle = BorderStyle.None;
                    arrowTb.ForeColor = Color.Red;
                    arrowTb.BackColor = Color.White;
                    arrowTb.Multiline = true;
                    arrowTb.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
                    arrowTb.Text = mark.Content;
                    // Location depends on the box's final width and height, so it is computed
                    // after Width is set. It is computed again whenever either changes.
                    arrowTb.Location = GetSpLocation(arrowTb);
                    arrowTb.Enabled = false;
                    if (canedit) arrowTb.Enabled = true;
                    arrowTb.LostFocus += (e, s) =>
                    {
                        arrowTb.Enabled = false;
                        arrowTb.Invalidate();
                        Mark.Content = arrowTb.Text;
                        OnAnnotChange();
                        arrowTb.Invalidate();
                    };
                    this.DoubleClick += (s, e) =>
                    {
                        arrowTb.Enabled = true;
                        arrowTb.Invalidate();
                    };
                    arrowTb.GotFocus += (s, e) => arrowTb.Invalidate();
                    // On each text change the text is measured at the box width, and both box and
                    // control grow when more lines are needed. They never shrink.
                    arrowTb.TextChanged += (s, e) =>
                    {
                        Graphics g = this.CreateGraphics();
                        StringFormat format = new StringFormat();
                        float height = g.MeasureString(arrowTb.Text + "\r\n", arrowTb.Font, arrowTb.Width).Height;
                        // Worked example: a measured height of 30 gives (30-1.5)/13.8 ≈ 2.07,
                        // which rounds to 2. That yields a new height of 13 + 2*15 = 43.
                        int count = (int)Math.Round((height - 1.5) / 13.8);
                        int neewHeight = 13 + count * 15;
                        if (neewHeight > arrowTb.Height)
                        {
                            // The control grows by the same amount as the box, so the room around
                            // the corner-anchored box stays the same. The width is then reset to
                            // half the control's width.
                            Height += neewHeight - arrowTb.Height;
                            arrowTb.Height = neewHeight;
                            arrowTb.Width = Width / 2;
                            arrowTb.Location = GetSpLocation(arrowTb);
                        }
                        g.Dispose();
                    };
                    // Keeps the caption at half the control's width and in its corner after every
                    // resize, including resizes made by the mouse handlers.
                    this.Resize += (s, e) =>
                    {
                        arrowTb.Width = Width / 2;
                        arrowTb.Location = GetSpLocation(arrowTb);
                    };
                    arrowTb.Text = mark.Content;
                    Controls.Add(arrowTb);
                    arrowTb.BringToFront();
                    //适合输出文本的大小
                    Graphics comGraphics = this.CreateGraphics();
                    StringFormat comFormat = new StringFormat();
                    // Runs the same measurement once for the initial content, so a long loaded
                    // caption gets its full height without a text change.
                    float comHeight = comGraphics.MeasureString(arrowTb.Text + "\r\n", arrowTb.Font, arrowTb.Width).Height;
                    int comCount = (int)Math.Round((comHeight - 1.5) / 13.8);
                    int comNeewHeight = 13 + comCount * 15;
                    if (comNeewHeight > arrowTb.Height)
                    {
                        this.Height += comNeewHeight - arrowTb.Height;
                        arrowTb.Height = comNeewHeight;
                        arrowTb.Width = this.Width / 2;
                        arrowTb.Location = GetSpLocation(arrowTb);
                    }
                    comGraphics.Dispose();
                    break;
                case AnnotationsOperationType.Highlighter:
                    BackColor = Color.Yellow;
                    _alpha = 125;
                    break;
                default:
                    break;
            }
            // Hooks the control's own mouse events, so the sender in each handler is always this
            // control.
            initEvent();
        }
        /// <summary>
        /// Maps Mark.StartP to the caption's top-left position with a 2 px margin: 0 is
        /// bottom-right, 1 top-right, 2 bottom-left and 3 top-left. Any other value gives (0,0).
        /// Example: a 200x100 control with a 100x43 box and StartP 0 gives (98,55).
        /// </summary>
        private Point GetSpLocation(ATextBox tb1)
        {
            switch (Mark.StartP)
            {
                case 0:
                    return new Point(Size.Width - tb1.Size.Width - 2, Size.Height - tb1.Size.Height - 2);
                case 2:
                    return new Point(2, Size.Height - tb1.Size.Height - 2);
                case 1:
                    return new Point(Size.Width - tb1.Size.Width - 2, 2);
                case 3:
                    return new Point(2, 2);
                default:
                    return new Point(0, 0);
            }
        }
        /// <summary>
        /// Returns the arrow's start point (the control corner opposite the caption) and its end
        /// point (the caption's nearest corner). Only two of the four slots are filled. For a
        /// StartP outside 0–3, both points stay at (0,0).
        /// </summary>
        private Point[] GetSpArrowRect(ATextBox tb1)
        {
            Point[] P = new Point[4];
            switch (Mark.StartP)
            {
                case 0:
                    P[0] = new Point(0, 0);
                    P[1] = new Point(Size.Width - tb1.Size.Width - 2, Size.Height - tb1.Size.Height - 2);
                    break;
                case 2:
                    P[0] = new Point(Width, 0);
                    P[1] = new Point(tb1.Size.Width + 2, Size.Height - tb1.Size.Height - 2);
                    break;
                case 1:
                    P[0] = new Point(0, Height);
                    P[1] = new Point(Size.Width - tb1.Size.Width - 2, tb1.Size.Height + 2);
                    break;
                case 3:
                    P[0] = new Point(Width, Height);
                    P[1] = new Point(tb1.Size.Width + 2, tb1.Size.Height + 2);
                    break;
            }

            return P;
        }
        /// <summary>
        /// Builds the control's current bounds as a RectangleF. It writes them to Mark.Rect and
        /// raises OnAnnotChange only when a coordinate differs, so repeated calls without movement
        /// raise nothing.
        /// </summary>
        private void SetMark()
        {
            var tempRect = new RectangleF(Location.ToPointF(), Size.ToSizeF());
            if (Mark.Rect.Location.X != tempRect.Location.X ||
                Mark.Rect.Location.Y != tempRect.Location.Y ||
                Mark.Rect.Size.Width != tempRect.Size.Width ||
                Mark.Rect.Size.Height != tempRect.Size.Height)
            {
                Mark.Rect = tempRect;
                OnAnnotChange();
            }
        }
        public AnnotationsMark Mark { get; set; }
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
        private System.ComponentModel.Container components = new System.ComponentModel.Container();

        /// <summary>
        /// Paints outside the normal paint cycle by calling OnPaint with a Graphics created for the
        /// control's display rectangle.
        /// </summary>
        public void PaintByUser()
        {
            PaintEventArgs e = new PaintEventArgs(CreateGraphics(), this.DisplayRectangle);
            this.OnPaint(e);
        }
        /// <summary>
        /// The pen is 4 px wide. When _transparentBG is set, pen and brush use BackColor with
        /// _alpha as the alpha channel; otherwise BackColor is used opaquely. Each shape is drawn
        /// at the control's full size, and a focused control adds the dotted focus frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var brushColor = BackColor;
            Pen pen;
            SolidBrush brush;
            if (_transparentBG)
            {
                brushColor = Color.FromArgb(_alpha, BackColor);
                pen = new Pen(brushColor, 4);
                brush = new SolidBrush(brushColor);
            }
            else
            {
                pen = new Pen(BackColor, 4);
                brush = new SolidBrush(BackColor);
            }
            float standarZoom = 1.0f;
            float P3 = standarZoom * Size.Width;
            float P4 = standarZoom * Size.Height;
            if (Mark != null)
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                switch (Mark.OpType)
                {
                    // TextField draws no shape of its own.
                    case AnnotationsOperationType.TextField:
                        break;
                    case AnnotationsOperationType.Marker:
                        e.Graphics.DrawRectangle(pen, 0, 0, P3, P4);
                        if (this.Focused)
                        {
                            DrawFocue(e.Graphics);
                        }
                        break;
                    case AnnotationsOperationType.Ellipse:
                        // The ellipse is inset 2 px so that the 4 px pen is not clipped at the
                        // edges.
                        e.Graphics.DrawEllipse(pen, 2, 2, P3 - 4, P4 - 4);
                        if (this.Focused)
                        {
                            DrawFocue(e.Graphics);
                        }
                        break;
                    // The text-box type paints a white fill and a border only when it has an
                    // ATextBox child.
                    case AnnotationsOperationType.TextBox:
                        ATextBox textTb = null;
                        foreach (var c in Controls)
                        {
                            if (c is ATextBox)
                            {
                                textTb = (ATextBox)c;
                                break;
                            }
                        }
                        if (textTb == null)
                        {
                            break;
                        }
                        e.Graphics.Clear(Color.White);
                        e.Graphics.FillRectangle(new SolidBrush(Color.White), 0, 0, P3, P4);
                        e.Graphics.DrawRectangle(pen, 0, 0, P3, P4);
                        if (this.Focused)
                        {
                            DrawFocue(e.Graphics);
                        }
                        break;
                    case AnnotationsOperationType.ArrowLine:
                        // The arrow cap sits at the line's start point, which GetSpArrowRect puts
                        // at the control corner opposite the caption.
                        pen.DashStyle = DashStyle.Solid;
                        pen.CustomStartCap = new AdjustableArrowCap(5.0f, 6.0f, false);
                        #region 文字
                        ATextBox arrowTb = null;
                        foreach (var c in Controls)
                        {
                            if (c is ATextBox)
                            {
                                arrowTb = (ATextBox)c;
                                break;
                            }
                        }
                        if (arrowTb == null)
                        {
                            break;
                        }
                        #endregion
                        // The arrow line uses a 2 px pen. The width then goes back to 4 px for the
                        // frame around the caption box.
                        pen.Width = 2;
                        Point[] arrowPoints = GetSpArrowRect(arrowTb);
                        e.Graphics.DrawLine(pen, arrowPoints[0], arrowPoints[1]);
                        pen.Width = 4;
                        e.Graphics.DrawRectangle(pen, new Rectangle(arrowTb.Location, arrowTb.Size));
                        if (this.Focused)
                        {
                            DrawFocue(e.Graphics);
                        }
                        break;
                    case AnnotationsOperationType.Highlighter:
                        e.Graphics.DrawRectangle(pen, 0, 0, P3, P4);
                        e.Graphics.FillRectangle(brush, 0, 0, P3, P4);
                        if (this.Focused)
                        {
                            DrawFocue(e.Graphics);
                        }
                        break;
                    default:
                        break;
                }
            }
            base.OnPaint(e);
            // Invalidates the child text boxes after the parent has painted, so they are redrawn
            // on top of the shape.
            foreach (Control c in Controls) c.Invalidate();
        }

        /// <summary>
        /// Draws a 4 px dotted black rectangle around the control's full bounds to mark keyboard
        /// focus.
        /// </summary>
        public void DrawFocue(Graphics g)
        {
            Pen p = new Pen(Color.Black, 4);
            p.DashStyle = DashStyle.Dot;
            g.DrawRectangle(p, 0, 0, Width, Height);
        }
        //透明背景   
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds the WS_EX_TRANSPARENT extended window style, so the window is painted after
                // the windows beneath it.
                cp.ExStyle |= 0x00000020;
                return cp;
            }
        }
        [System.ComponentModel.Category("MyOpaqueLayer")]
        [System.ComponentModel.Description("是否使用透明,默认为True")]
        public bool TransparentBG
        {
            get
            {
                return _transparentBG;
            }
            set
            {
                // Changing the flag invalidates the control, and OnPaint then chooses between
                // alpha-blended and opaque pens.
                _transparentBG = value;
                this.Invalidate();
            }
        }
        [System.ComponentModel.Category("MyOpaqueLayer")]
        [System.ComponentModel.Description("设置透明度")]
        public int Alpha
        {
            get
            {
                return _alpha;
            }
            set
            {
                // OnPaint passes this value to Color.FromArgb, which throws if it lies outside
                // 0–255.
                _alpha = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Resets both reference points to the press position. In the drag zone it also records the
        /// screen-space bounds and draws the first reversible frame, which MyMouseMove and
        /// MyMouseUp erase.
        /// </summary>
        public void MyMouseDown(object sender, MouseEventArgs e)
        {
            p.X = e.X;
            p.Y = e.Y;
            p1.X = e.X;
            p1.Y = e.Y;
            if (m_MousePointPosition == EnumMousePointPosition.MouseDrag)
            {
                downPoint = e.Location;
                downRectangle = new Rectangle(0, 0, ((Control)sender).Width, ((Control)sender).Height);
                downRectangle.Offset(((Control)sender).PointToScreen(new Point(0, 0)));
                //这个地方得到的就是 控件距离屏幕左上角的距离
                ControlPaint.DrawReversibleFrame(downRectangle, Color.White, FrameStyle.Thick);
                lastRectangle = downRectangle;
            }
        }
        //鼠标抬起 解除拉伸控件
        public void MyMouseUp(object sender, MouseEventArgs e)
        {
            // A drag moves the control only on release. It first erases the last frame, then
            // offsets Location by the distance between the release and press points.
            if (m_MousePointPosition == EnumMousePointPosition.MouseDrag)
            {
                ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Thick);
                ((Control)sender).Location = new Point(((Control)sender).Location.X + e.X - downPoint.X, ((Control)sender).Location.Y + e.Y - downPoint.Y);
                if (Parent is PagePanelControl)
                {
                    ((PagePanelControl)Parent).AnnotMarkRefesh();
                }
            }
            // Runs after any drag or resize, so Mark.Rect always matches the final bounds.
            SetMark();
        }
        //鼠标离开这个控件的时候恢复原来的状态
        public void MyMouseLeave(object sender, EventArgs e)
        {
            m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            Cursor = Cursors.Arrow;
        }
        //检查鼠标是否在边缘拖动
        private EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            if (e.X >= -Band || e.X <= size.Width || e.Y >= -Band || e.Y <= size.Height)
            {
                if (e.X < Band)//-==-------x
                {
                    if (e.Y < Band) return EnumMousePointPosition.MouseSizeTopLeft;
                    else if (e.Y > -Band + size.Height) return EnumMousePointPosition.MouseSizeBottomLeft;
                    else return EnumMousePointPosition.MouseSizeLeft;
                }
                else if (e.X > -Band + size.Width)//====
                {
                    if (e.Y < Band) return EnumMousePointPosition.MouseSizeTopRight;
                    else if (e.Y > -Band + size.Height) return EnumMousePointPosition.MouseSizeBottomRight;
                    else return EnumMousePointPosition.MouseSizeRight;
                }
                else
                {
                    if (e.Y < Band) return EnumMousePointPosition.MouseSizeTop;
                    else if (e.Y > -Band + size.Height) return EnumMousePointPosition.MouseSizeBottom;
                    else return EnumMousePointPosition.MouseDrag;
                }
            }
            else return EnumMousePointPosition.MouseSizeNone;
        }
        //鼠标移动的执行的动作
        public void MyMouseMove(object sender1, MouseEventArgs e)
        {
            Control sender = sender1 as Control;
            if (e.Button == MouseButtons.Left)//监听是否按住了左键
            {
                switch (m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseDrag://实现拖动的位置 可取消、
                        // The previous frame is drawn again to erase it, then the new frame is
                        // drawn at downRectangle plus the mouse travel.
                        ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Thick);
                        Rectangle r = downRectangle;
                        r.Offset(e.X - downPoint.X, e.Y - downPoint.Y);
                        ControlPaint.DrawReversibleFrame(r, Color.White, FrameStyle.Thick);
                        lastRectangle = r;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        // The bottom and right edges do not move the origin, so e is compared with
                        // p1, the previous event's position, and the delta is added.
                        sender.Height = sender.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        sender.Width = sender.Width + (e.X - p1.X);
                        sender.Height = sender.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        sender.Width = sender.Width + (e.X - p1.X);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        // Moving Top shifts the local origin together with the cursor, so e.Y -
                        // p.Y is each step's own delta. Example: with p.Y 2 and e.Y -3, Top drops
                        // by 5 and Height grows by 5.
                        sender.Top = sender.Top + (e.Y - p.Y);
                        sender.Height = sender.Height - (e.Y - p.Y);
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        sender.Left = sender.Left + (e.X - p.X);
                        sender.Width = sender.Width - (e.X - p.X);
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        sender.Left = sender.Left + (e.X - p.X);
                        sender.Width = sender.Width - (e.X - p.X);
                        sender.Height = sender.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        sender.Top = sender.Top + (e.Y - p.Y);
                        sender.Width = sender.Width + (e.X - p1.X);
                        sender.Height = sender.Height - (e.Y - p.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        sender.Left = sender.Left + (e.X - p.X);
                        sender.Top = sender.Top + (e.Y - p.Y);
                        sender.Width = sender.Width - (e.X - p.X);
                        sender.Height = sender.Height - (e.Y - p.Y);
                        break;
                }
                // Clamps are applied after every resize step. SetMark then writes the new bounds
                // to the mark, so OnAnnotChange can fire on each mouse move.
                if (sender.Width < MinWidth) sender.Width = MinWidth;
                if (sender.Height < MinHeight) sender.Height = MinHeight;
                SetMark();
            }
            else
            {
                m_MousePointPosition = MousePointPosition(sender.Size, e);//监听鼠标的位置
                this.Cursor = Cursors.Arrow;
                switch (m_MousePointPosition)//更改控件的样式
                {
                    case EnumMousePointPosition.MouseSizeNone:
                        this.Cursor = Cursors.Arrow;
                        break;
                    case EnumMousePointPosition.MouseDrag:
                        this.Cursor = Cursors.SizeAll;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                }
            }
        }

        /// <summary>
        /// Wires the four mouse handlers. The constructor calls this once, after any child boxes
        /// exist.
        /// </summary>
        private void initEvent()
        {
            this.MouseDown += new MouseEventHandler(MyMouseDown);
            this.MouseUp += new MouseEventHandler(MyMouseUp);
            this.MouseLeave += new EventHandler(MyMouseLeave);
            this.MouseMove += new MouseEventHandler(MyMouseMove);
        }
    }
}
