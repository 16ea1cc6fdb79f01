// Stand-in for the ColorSlider control, which no registry serves: a slider drawn as a bar with
// a thumb, horizontal or vertical. Mouse drag, arrow keys, page keys and the wheel move Value
// within Minimum..Maximum by SmallChange or LargeChange and raise Scroll.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorSlider
{
    public class ColorSlider : Control
    {
        private decimal _Minimum = 0;
        private decimal _Maximum = 100;
        private decimal _Value = 0;
        private bool _Dragging;

        public ColorSlider()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            Orientation = Orientation.Horizontal;
            SmallChange = 1;
            LargeChange = 5;
            ThumbSize = new Size(10, 10);
            BarPenColorTop = Color.DimGray;
            BarPenColorBottom = Color.Gray;
            ElapsedInnerColor = Color.SteelBlue;
            ElapsedPenColorTop = Color.SteelBlue;
            ElapsedPenColorBottom = Color.SteelBlue;
            ThumbInnerColor = Color.SteelBlue;
            ThumbPenColor = Color.Navy;
            TickColor = Color.White;
        }

        public event ScrollEventHandler Scroll;

        public decimal Minimum
        {
            get { return _Minimum; }
            set
            {
                _Minimum = value;
                if (_Maximum < value) _Maximum = value;
                if (_Value < value) _Value = value;
                Invalidate();
            }
        }

        public decimal Maximum
        {
            get { return _Maximum; }
            set
            {
                _Maximum = value;
                if (_Minimum > value) _Minimum = value;
                if (_Value > value) _Value = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A value outside Minimum..Maximum is clamped to the nearer limit.
        /// </summary>
        public decimal Value
        {
            get { return _Value; }
            set
            {
                _Value = Math.Max(_Minimum, Math.Min(_Maximum, value));
                Invalidate();
            }
        }

        public decimal SmallChange { get; set; }
        public decimal LargeChange { get; set; }
        public Orientation Orientation { get; set; }
        public Size ThumbSize { get; set; }
        public Size ThumbRoundRectSize { get; set; }
        public Size BorderRoundRectSize { get; set; }
        public Color BarPenColorTop { get; set; }
        public Color BarPenColorBottom { get; set; }
        public Color ElapsedInnerColor { get; set; }
        public Color ElapsedPenColorTop { get; set; }
        public Color ElapsedPenColorBottom { get; set; }
        public Color ThumbInnerColor { get; set; }
        public Color ThumbPenColor { get; set; }
        public Color TickColor { get; set; }
        public TickStyle TickStyle { get; set; }
        public float TickAdd { get; set; }
        public float TickDivide { get; set; }
        public decimal ScaleDivisions { get; set; }
        public decimal ScaleSubDivisions { get; set; }
        public bool ShowDivisionsText { get; set; }
        public bool ShowSmallScale { get; set; }

        private bool Vertical { get { return Orientation == Orientation.Vertical; } }

        /// <summary>
        /// The length the thumb centre can travel; the vertical slider has Maximum at the top.
        /// </summary>
        private int Track { get { return Math.Max(1, (Vertical ? Height - ThumbSize.Height : Width - ThumbSize.Width)); } }

        private int ThumbOffset()
        {
            decimal range = _Maximum - _Minimum;
            int pos = range == 0 ? 0 : (int)((_Value - _Minimum) * Track / range);
            return Vertical ? Track - pos : pos;
        }

        private decimal ValueAt(Point p)
        {
            int pos = Vertical ? Track - (p.Y - ThumbSize.Height / 2) : p.X - ThumbSize.Width / 2;
            pos = Math.Max(0, Math.Min(Track, pos));
            return Math.Round(_Minimum + (_Maximum - _Minimum) * pos / Track);
        }

        /// <summary>
        /// This stub paints only a bar outlined in BarPenColorTop, the elapsed part, an elliptic
        /// thumb and the focus rectangle. The tick, scale-division, round-rect and remaining pen
        /// colour properties are kept but never drawn, unlike the library control, which paints
        /// ticks and scale divisions from them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int offset = ThumbOffset();
            Rectangle bar, elapsed, thumb;
            if (Vertical)
            {
                int x = (Width - 4) / 2;
                bar = new Rectangle(x, ThumbSize.Height / 2, 4, Track);
                elapsed = new Rectangle(x, offset + ThumbSize.Height / 2, 4, Track - offset);
                thumb = new Rectangle((Width - ThumbSize.Width) / 2, offset, ThumbSize.Width, ThumbSize.Height);
            }
            else
            {
                int y = (Height - 4) / 2;
                bar = new Rectangle(ThumbSize.Width / 2, y, Track, 4);
                elapsed = new Rectangle(ThumbSize.Width / 2, y, offset, 4);
                thumb = new Rectangle(offset, (Height - ThumbSize.Height) / 2, ThumbSize.Width, ThumbSize.Height);
            }
            using (Pen barPen = new Pen(BarPenColorTop))
            using (Brush elapsedBrush = new SolidBrush(ElapsedInnerColor))
            using (Brush thumbBrush = new SolidBrush(ThumbInnerColor))
            using (Pen thumbPen = new Pen(ThumbPenColor))
            {
                e.Graphics.DrawRectangle(barPen, bar);
                e.Graphics.FillRectangle(elapsedBrush, elapsed);
                e.Graphics.FillEllipse(thumbBrush, thumb);
                e.Graphics.DrawEllipse(thumbPen, thumb);
            }
            if (Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }

        private void MoveTo(decimal value, ScrollEventType type)
        {
            decimal old = _Value;
            Value = value;
            if (_Value != old || type == ScrollEventType.EndScroll)
                OnScroll(new ScrollEventArgs(type, (int)old, (int)_Value,
                    Vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll));
        }

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            if (Scroll != null)
                Scroll(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left) return;
            _Dragging = true;
            Capture = true;
            MoveTo(ValueAt(e.Location), ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_Dragging)
                MoveTo(ValueAt(e.Location), ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_Dragging) return;
            _Dragging = false;
            Capture = false;
            MoveTo(ValueAt(e.Location), ScrollEventType.EndScroll);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            MoveTo(_Value + (e.Delta > 0 ? SmallChange : -SmallChange), e.Delta > 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Right:
                    MoveTo(_Value + SmallChange, ScrollEventType.SmallIncrement);
                    break;
                case Keys.Down:
                case Keys.Left:
                    MoveTo(_Value - SmallChange, ScrollEventType.SmallDecrement);
                    break;
                case Keys.PageUp:
                    MoveTo(_Value + LargeChange, ScrollEventType.LargeIncrement);
                    break;
                case Keys.PageDown:
                    MoveTo(_Value - LargeChange, ScrollEventType.LargeDecrement);
                    break;
                case Keys.Home:
                    MoveTo(_Minimum, ScrollEventType.First);
                    break;
                case Keys.End:
                    MoveTo(_Maximum, ScrollEventType.Last);
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
