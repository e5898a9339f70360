// Stand-in for the VectorDraw ActiveX control (AxVDProLib5.AxVDPro): a plain WinForms control holding the drawing document; it paints only its background.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VDProLib5;

namespace AxVDProLib5
{
    public delegate void _DVdrawEvents_LeftMouseButtonDownEventHandler(object sender, _DVdrawEvents_LeftMouseButtonDownEvent e);
    public delegate void _DVdrawEvents_MouseUpEventHandler(object sender, _DVdrawEvents_MouseUpEvent e);
    public delegate void _DVdrawEvents_MouseWheelEventHandler(object sender, _DVdrawEvents_MouseWheelEvent e);
    public class _DVdrawEvents_LeftMouseButtonDownEvent { }
    public class _DVdrawEvents_MouseUpEvent { }
    public class _DVdrawEvents_MouseWheelEvent { }
    public class _DVdrawEvents_CoordMouseMoveEvent { }

    public class AxVDPro : Control, ISupportInitialize
    {
        double[] view = { 0, 0, 100, 100 }, cursor = new double[3];
        public AxVDPro()
        {
            ActiveDocument = new vdDocument();
            CommandAction = new vdCommandAction { C = this };
            Utility = new vdUtility { C = this };
            BackColor = System.Drawing.Color.White;
        }
        public AxHost.State OcxState { get; set; }
        /// <summary>
        /// These are empty in this stub and OcxState is only stored; the AxHost-based control uses
        /// BeginInit and EndInit to delay and then finish creating the ActiveX control and applying
        /// that state.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public vdDocument ActiveDocument { get; }
        public vdCommandAction CommandAction { get; }
        public vdUtility Utility { get; }
        public vdPalette Palette => ActiveDocument.Pal;
        public VdConstUCSIcon ShowWCSAxis { get; set; }
        public bool StatusBarOptionGrid { get; set; }
        public int MousePointer { get; }
        public object CursorPos => cursor.Clone();
        public event _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDown;
        public event _DVdrawEvents_MouseUpEventHandler MouseUpEvent;
        public event _DVdrawEvents_MouseWheelEventHandler MouseWheelEvent;
        /// <summary>
        /// This stub ignores the type argument and returns a new matrix for every call, whereas the
        /// library creates an object of the requested kind.
        /// </summary>
        public object CreateInstance(VdConstObjectType type) => new vdmatrix();
        public void SetColorTrasparency(int colorIndex, double transparency) { if (colorIndex >= 0 && colorIndex < 256) Palette.T[colorIndex] = transparency; }
        public void Redraw() => Invalidate();
        public void ReFresh() => Refresh();

        // the drawing window that mouse positions are mapped to
        internal void ZoomTo(string mode, object p1, object p2)
        {
            mode = (mode ?? "").ToUpperInvariant();
            double[] b = null;
            if (mode == "E" || mode == "A") b = (double[])ActiveDocument.GetBoundExtends();
            else if (mode == "W" && p1 is Array && p2 is Array) { var a = G.P(p1); var c = G.P(p2); b = new[] { Math.Min(a[0], c[0]), Math.Min(a[1], c[1]), Math.Max(a[0], c[0]), Math.Max(a[1], c[1]) }; }
            if (b != null && (b[2] > b[0] || b[3] > b[1])) view = new[] { b[0], b[1], Math.Max(b[2], b[0] + 1e-6), Math.Max(b[3], b[1] + 1e-6) };
        }
        void Track(MouseEventArgs e)
        {
            double w = Math.Max(1, ClientSize.Width), h = Math.Max(1, ClientSize.Height), s = Math.Max((view[2] - view[0]) / w, (view[3] - view[1]) / h);
            cursor = new[] { (view[0] + view[2]) / 2 + (e.X - w / 2) * s, (view[1] + view[3]) / 2 - (e.Y - h / 2) * s, 0 };
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e); Track(e);
            if (e.Button == MouseButtons.Left) LeftMouseButtonDown?.Invoke(this, new _DVdrawEvents_LeftMouseButtonDownEvent());
        }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Track(e); MouseUpEvent?.Invoke(this, new _DVdrawEvents_MouseUpEvent()); }
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); MouseWheelEvent?.Invoke(this, new _DVdrawEvents_MouseWheelEvent()); }
    }
}
