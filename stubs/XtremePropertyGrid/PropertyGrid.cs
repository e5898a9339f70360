// Stand-in for the Codejock property grid ActiveX (XtremePropertyGrid, AxXtremePropertyGrid): a plain WinForms control, called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AxXtremePropertyGrid;

namespace XtremePropertyGrid
{
    // Every spelling the program uses; spellings of one kind share a value.
    public enum PropertyItemType
    {
        PropertyItemString = 0, String = 0, Text = 0, TextItem = 0, xtpItemTypeText = 0,
        PropertyItemNumber = 1, Number = 1, NumberItem = 1, Integer = 1, NumberInteger = 1, xtpItemTypeNumber = 1,
        PropertyItemDouble = 5, Float = 5,
        PropertyItemEnum = 8, Combo = 8, Combobox = 8, ICombo = 8, PickListItem = 8, Picker = 8, xtpItemTypeComboBox = 8,
        Category = 10,
        PropertyItemMultilineString = 11
    }

    public enum XTPPropertyGridVisualTheme { xtpGridThemeDefault = 0, xtpGridThemeOfficeXP = 1, xtpGridThemeOffice2003 = 2, xtpGridThemeSimple = 5 }

    public interface IPropertyGridItem
    {
        string Caption { get; set; }
        string Description { get; set; }
        bool Expanded { get; set; }
        bool ReadOnly { get; set; }
        object Value { get; set; }
        string MaskedText { get; }
    }

    public interface IPropertyGridItems { void Clear(); }
    public interface IPropertyGridVerbs { void Clear(); }
    public interface IPropertyGridVerb { string Caption { get; } int Id { get; } }

    public interface IPropertyGridInplaceButton
    {
        string Caption { get; set; }
        int Id { get; }
        PropertyGridItem Item { get; }
    }

    public class PropertyGridItemConstraints
    {
        internal readonly List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
        readonly PropertyGridItem owner;
        internal PropertyGridItemConstraints(PropertyGridItem owner) { this.owner = owner; }
        public int Count { get { return list.Count; } }
        // text is what the list shows, data what Value holds once the entry is chosen
        public void Add(string text, object data) { list.Add(new KeyValuePair<string, object>(text, data)); owner.Changed(); }
        public void Clear() { list.Clear(); owner.Changed(); }

        internal int IndexOf(object value)
        {
            for (int i = 0; i < list.Count; i++)
                if (PropertyGridItem.Same(list[i].Value, value)) return i;
            return -1;
        }
    }

    public class PropertyGridItems : IPropertyGridItems, IEnumerable<PropertyGridItem>
    {
        internal readonly List<PropertyGridItem> list = new List<PropertyGridItem>();
        readonly AxPropertyGrid grid;
        internal PropertyGridItems(AxPropertyGrid grid) { this.grid = grid; }
        public int Count { get { return list.Count; } }
        public PropertyGridItem this[int index] { get { return list[index]; } }
        public void Clear() { list.Clear(); grid.ItemsRemoved(); }
        public void Remove(int index) { list.RemoveAt(index); grid.ItemsRemoved(); }
        internal void Add(PropertyGridItem item) { list.Add(item); grid.Relayout(); }
        public IEnumerator<PropertyGridItem> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class PropertyGridVerb : IPropertyGridVerb
    {
        public string Caption { get; internal set; }
        public int Id { get; internal set; }
    }

    public class PropertyGridVerbs : IPropertyGridVerbs
    {
        internal readonly List<PropertyGridVerb> list = new List<PropertyGridVerb>();
        readonly AxPropertyGrid grid;
        internal PropertyGridVerbs(AxPropertyGrid grid) { this.grid = grid; }
        public void Add(string caption, int id) { list.Add(new PropertyGridVerb { Caption = caption, Id = id }); grid.VerbsChanged(); }
        public void Clear() { list.Clear(); grid.VerbsChanged(); }
    }

    public class PropertyGridInplaceButton : IPropertyGridInplaceButton
    {
        string caption = "...";
        public string Caption { get { return caption; } set { caption = value; Item.Changed(); } }
        public int Id { get; internal set; }
        public PropertyGridItem Item { get; internal set; }
    }

    public class PropertyGridItem : IPropertyGridItem
    {
        internal readonly AxPropertyGrid grid;
        internal readonly PropertyGridItems parentList;
        internal readonly List<PropertyGridInplaceButton> buttons = new List<PropertyGridInplaceButton>();
        string caption, description;
        object value;
        bool expanded, readOnly;
        int height;

        internal PropertyGridItem(AxPropertyGrid grid, PropertyGridItems parentList, PropertyItemType type, string caption, object value)
        {
            this.grid = grid; this.parentList = parentList; Type = type; this.caption = caption; this.value = value;
            Childs = new PropertyGridItems(grid);
            Constraints = new PropertyGridItemConstraints(this);
        }

        public PropertyItemType Type { get; }
        public PropertyGridItems Childs { get; }
        public PropertyGridItemConstraints Constraints { get; }
        public object Tag { get; set; }
        public int Id { get; set; }
        public int Index { get { return parentList.list.IndexOf(this); } }
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public string Description { get { return description; } set { description = value; Changed(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; grid.Relayout(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed(); } }
        public int Height { get { return height; } set { height = value; grid.Relayout(); } }
        // Set by code: stored and shown, no ValueChanged (as in the original control).
        public object Value { get { return value; } set { this.value = value; Changed(); } }

        // The text shown for the value: the chosen entry's text for a list, else the value itself.
        public string MaskedText
        {
            get
            {
                int i = Constraints.IndexOf(value);
                return i >= 0 ? Constraints.list[i].Key : Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
            }
        }

        public PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value)
        {
            var item = new PropertyGridItem(grid, Childs, type, caption, value);
            Childs.Add(item);
            return item;
        }

        public IPropertyGridInplaceButton AddInplaceButton(int id)
        {
            var b = new PropertyGridInplaceButton { Id = id, Item = this };
            buttons.Add(b);
            Changed();
            return b;
        }

        internal bool IsCategory { get { return Type == PropertyItemType.Category; } }
        internal void Changed() { grid.Repaint(this); }

        internal static bool Same(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            return Convert.ToString(a, CultureInfo.InvariantCulture) == Convert.ToString(b, CultureInfo.InvariantCulture);
        }

        // The value a person's text gives, or false when the text does not fit the item's type.
        internal bool Parse(string text, out object result)
        {
            result = text;
            var cur = CultureInfo.CurrentCulture; var inv = CultureInfo.InvariantCulture;
            if (Type == PropertyItemType.PropertyItemNumber)
            {
                if (int.TryParse(text, NumberStyles.Integer, cur, out int i)) { result = i; return true; }
            }
            if (Type == PropertyItemType.PropertyItemNumber || Type == PropertyItemType.PropertyItemDouble)
            {
                if (double.TryParse(text, NumberStyles.Float, cur, out double d) || double.TryParse(text.Replace(',', '.'), NumberStyles.Float, inv, out d)) { result = d; return true; }
                return false;
            }
            return true;
        }
    }
}

namespace AxXtremePropertyGrid
{
    using XtremePropertyGrid;

    public class _DPropertyGridEvents_ValueChangedEvent
    {
        public PropertyGridItem item;
        public _DPropertyGridEvents_ValueChangedEvent(PropertyGridItem item) { this.item = item; }
    }

    public class _DPropertyGridEvents_SelectionChangedEvent
    {
        public PropertyGridItem item;
        public _DPropertyGridEvents_SelectionChangedEvent(PropertyGridItem item) { this.item = item; }
    }

    public class _DPropertyGridEvents_InplaceButtonDownEvent
    {
        public IPropertyGridInplaceButton button;
        public _DPropertyGridEvents_InplaceButtonDownEvent(IPropertyGridInplaceButton button) { this.button = button; }
    }

    public class _DPropertyGridEvents_VerbClickEvent
    {
        public IPropertyGridVerb verb;
        public _DPropertyGridEvents_VerbClickEvent(IPropertyGridVerb verb) { this.verb = verb; }
    }

    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);
    public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e);
    public delegate void _DPropertyGridEvents_VerbClickEventHandler(object sender, _DPropertyGridEvents_VerbClickEvent e);

    // The grid: categories and items drawn as rows of caption and value, an in-place editor for the
    // value (text box, list of the item's Constraints, check box for a bool), the verbs as links and
    // the description of the selected item below.
    public class AxPropertyGrid : Control, ISupportInitialize
    {
        static readonly object sortKey = new object();
        readonly Body body;
        readonly FlowLayoutPanel verbsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Visible = false };
        readonly Label help = new Label { Dock = DockStyle.Bottom, Height = 56, Padding = new Padding(3) };
        bool helpVisible = true;

        public AxPropertyGrid()
        {
            Categories = new PropertyGridItems(this);
            Verbs = new PropertyGridVerbs(this);
            body = new Body(this) { Dock = DockStyle.Fill };
            Controls.Add(body);
            Controls.Add(verbsPanel);
            Controls.Add(help);
            Size = new Size(200, 300);
        }

        /// <summary>
        /// OcxState is only stored here and never applied to anything, whereas on a real AxHost
        /// wrapper this property carries the ActiveX control's persisted state.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public PropertyGridItems Categories { get; }
        public PropertyGridVerbs Verbs { get; }
        public PropertyGridItem Selected { get; private set; }
        /// <summary>
        /// VisualTheme is stored but never read by the drawing code, so every theme looks the same
        /// in this stub, unlike the real grid, whose appearance follows the chosen theme.
        /// </summary>
        public XTPPropertyGridVisualTheme VisualTheme { get; set; }
        public bool HelpVisible { get { return helpVisible; } set { helpVisible = value; help.Visible = value; } }

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;
        public event _DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown;
        public event _DPropertyGridEvents_VerbClickEventHandler VerbClick;
        /// <summary>
        /// Nothing in this stub raises PropertySortChanged, so handlers added here never run; the
        /// real control raises it when the way the properties are sorted changes.
        /// </summary>
        public event EventHandler PropertySortChanged { add { Events.AddHandler(sortKey, value); } remove { Events.RemoveHandler(sortKey, value); } }

        public PropertyGridItem AddCategory(string caption)
        {
            var c = new PropertyGridItem(this, Categories, PropertyItemType.Category, caption, null);
            Categories.Add(c);
            return c;
        }

        public PropertyGridItem FindItem(int id) { return Find(Categories, it => it.Id == id); }
        public PropertyGridItem FindItem(string caption) { return Find(Categories, it => it.Caption == caption); }

        static PropertyGridItem Find(PropertyGridItems items, Predicate<PropertyGridItem> match)
        {
            foreach (var it in items.list)
            {
                if (match(it)) return it;
                var c = Find(it.Childs, match);
                if (c != null) return c;
            }
            return null;
        }

        // A person's change of a value: stored, then ValueChanged with the item.
        internal void CommitValue(PropertyGridItem item, object value)
        {
            if (item.Value != null && PropertyGridItem.Same(item.Value, value) && item.Value.GetType() == value.GetType()) return;
            item.Value = value;
            ValueChanged?.Invoke(this, new _DPropertyGridEvents_ValueChangedEvent(item));
            body.Dirty();
        }

        internal void ButtonDown(PropertyGridInplaceButton b)
        {
            InplaceButtonDown?.Invoke(this, new _DPropertyGridEvents_InplaceButtonDownEvent(b));
        }

        internal void SelectItem(PropertyGridItem item)
        {
            Selected = item;
            help.Text = item == null ? "" : item.Caption + "\r\n" + item.Description;
            body.Invalidate();
        }

        internal void Relayout() { body.Dirty(); }
        internal void Repaint(PropertyGridItem item) { if (item == Selected) SelectItem(item); else body.Invalidate(); }

        internal void ItemsRemoved()
        {
            if (Selected != null && !Contains(Categories, Selected)) SelectItem(null);
            body.Dirty();
        }

        static bool Contains(PropertyGridItems items, PropertyGridItem item)
        {
            foreach (var it in items.list) if (it == item || Contains(it.Childs, item)) return true;
            return false;
        }

        internal void VerbsChanged()
        {
            var old = new Control[verbsPanel.Controls.Count];
            verbsPanel.Controls.CopyTo(old, 0);
            verbsPanel.Controls.Clear();
            foreach (var c in old) Discard(c);
            foreach (var v in Verbs.list)
            {
                var verb = v;
                var link = new LinkLabel { Text = v.Caption, AutoSize = true };
                link.LinkClicked += (s, e) => VerbClick?.Invoke(this, new _DPropertyGridEvents_VerbClickEvent(verb));
                verbsPanel.Controls.Add(link);
            }
            verbsPanel.Visible = Verbs.list.Count > 0;
        }

        // Disposed later: the control may be the one whose event is running.
        internal void Discard(Control c) { if (IsHandleCreated) BeginInvoke((Action)c.Dispose); else c.Dispose(); }

        protected override void OnContextMenuStripChanged(EventArgs e) { base.OnContextMenuStripChanged(e); body.ContextMenuStrip = ContextMenuStrip; }

        class Row { public PropertyGridItem Item; public int Level, Top, Height; }

        class Body : Control
        {
            readonly AxPropertyGrid grid;
            readonly VScrollBar bar = new VScrollBar { Dock = DockStyle.Right };
            readonly List<Row> rows = new List<Row>();
            bool dirty = true;
            int total;
            Control editor;
            PropertyGridItem editing;

            public Body(AxPropertyGrid grid)
            {
                this.grid = grid;
                DoubleBuffered = true;
                BackColor = SystemColors.Window;
                Controls.Add(bar);
                bar.ValueChanged += (s, e) => { EndEdit(false); Invalidate(); };
            }

            int RowH { get { return Font.Height + 5; } }
            int Indent { get { return 14; } }
            int Split { get { return Math.Max(60, (ClientSize.Width - bar.Width) * 45 / 100); } }
            int ValueRight { get { return ClientSize.Width - (bar.Visible ? bar.Width : 0); } }

            public void Dirty() { dirty = true; Invalidate(); }

            void Build()
            {
                if (!dirty) return;
                dirty = false;
                rows.Clear();
                total = 0;
                Add(grid.Categories, 0);
                int page = Math.Max(1, ClientSize.Height);
                bar.Visible = total > page;
                bar.Maximum = Math.Max(0, total);
                bar.LargeChange = page;
                bar.SmallChange = RowH;
                ScrollTo(bar.Value);
            }

            void Add(PropertyGridItems items, int level)
            {
                foreach (var it in items.list)
                {
                    int h = it.Height > RowH ? it.Height : RowH;
                    rows.Add(new Row { Item = it, Level = level, Top = total, Height = h });
                    total += h;
                    if (it.Expanded) Add(it.Childs, level + 1);
                }
            }

            Row RowAt(int y)
            {
                Build();
                y += bar.Value;
                foreach (var r in rows) if (y >= r.Top && y < r.Top + r.Height) return r;
                return null;
            }

            Rectangle RowRect(Row r) { return new Rectangle(0, r.Top - bar.Value, ValueRight, r.Height); }

            // The in-place buttons sit at the right end of the value cell.
            Rectangle ButtonRect(Row r, int i)
            {
                var b = RowRect(r);
                int x = b.Right;
                Rectangle rc = Rectangle.Empty;
                for (int k = r.Item.buttons.Count - 1; k >= i; k--)
                {
                    int w = TextRenderer.MeasureText(r.Item.buttons[k].Caption ?? "", Font).Width + 8;
                    x -= w;
                    rc = new Rectangle(x, b.Top, w, b.Height);
                }
                return rc;
            }

            Rectangle ValueRect(Row r)
            {
                var b = RowRect(r);
                int right = r.Item.buttons.Count > 0 ? ButtonRect(r, 0).Left : b.Right;
                return new Rectangle(Split + 1, b.Top, Math.Max(10, right - Split - 1), b.Height);
            }

            protected override void OnResize(EventArgs e) { base.OnResize(e); EndEdit(true); Dirty(); }

            protected override void OnPaint(PaintEventArgs e)
            {
                Build();
                var g = e.Graphics;
                using (var bold = new Font(Font, FontStyle.Bold))
                using (var line = new Pen(SystemColors.ControlLight))
                {
                    foreach (var r in rows)
                    {
                        var b = RowRect(r);
                        if (b.Bottom < 0 || b.Top > ClientSize.Height) continue;
                        var it = r.Item;
                        int x0 = r.Level * Indent;
                        g.FillRectangle(SystemBrushes.Control, 0, b.Top, x0 + Indent, b.Height);
                        if (it.Childs.Count > 0) DrawGlyph(g, x0 + 2, b.Top + (RowH - 9) / 2, it.Expanded);
                        var capRect = new Rectangle(x0 + Indent, b.Top, (it.IsCategory ? b.Right : Split) - x0 - Indent, b.Height);
                        if (it.IsCategory)
                        {
                            g.FillRectangle(SystemBrushes.Control, capRect);
                            if (it == grid.Selected) g.FillRectangle(SystemBrushes.Highlight, capRect);
                            TextRenderer.DrawText(g, it.Caption, bold, capRect, it == grid.Selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                            continue;
                        }
                        if (it == grid.Selected) g.FillRectangle(SystemBrushes.Highlight, capRect);
                        TextRenderer.DrawText(g, it.Caption, Font, capRect, it == grid.Selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis );
                        var vr = ValueRect(r);
                        var color = it.ReadOnly ? SystemColors.GrayText : SystemColors.WindowText;
                        if (it.Value is bool && it.Constraints.Count == 0)
                            ControlPaint.DrawCheckBox(g, vr.Left + 2, vr.Top + (RowH - 13) / 2, 13, 13, ((bool)it.Value ? ButtonState.Checked : ButtonState.Normal) | (it.ReadOnly ? ButtonState.Inactive : 0));
                        else
                            TextRenderer.DrawText(g, it.MaskedText, Font, vr, color, (b.Height > RowH ? TextFormatFlags.WordBreak : TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis) );
                        for (int i = 0; i < it.buttons.Count; i++)
                        {
                            var br = ButtonRect(r, i);
                            ControlPaint.DrawButton(g, br, ButtonState.Normal);
                            TextRenderer.DrawText(g, it.buttons[i].Caption, Font, br, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        }
                        g.DrawLine(line, Split, b.Top, Split, b.Bottom);
                        g.DrawLine(line, x0 + Indent, b.Bottom - 1, b.Right, b.Bottom - 1);
                    }
                }
            }

            static void DrawGlyph(Graphics g, int x, int y, bool expanded)
            {
                g.FillRectangle(Brushes.White, x, y, 8, 8);
                g.DrawRectangle(Pens.Gray, x, y, 8, 8);
                g.DrawLine(Pens.Black, x + 2, y + 4, x + 6, y + 4);
                if (!expanded) g.DrawLine(Pens.Black, x + 4, y + 2, x + 4, y + 6);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Focus();
                EndEdit(true);
                var r = RowAt(e.Y);
                if (r == null || e.Button != MouseButtons.Left) return;
                var it = r.Item;
                grid.SelectItem(it);
                if (it.Childs.Count > 0 && e.X < (r.Level + 1) * Indent) { it.Expanded = !it.Expanded; return; }
                if (it.IsCategory || e.X <= Split) return;
                for (int i = 0; i < it.buttons.Count; i++)
                    if (ButtonRect(r, i).Contains(e.Location)) { grid.ButtonDown(it.buttons[i]); return; }
                BeginEdit(r);
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                var r = RowAt(e.Y);
                if (r != null && r.Item.Childs.Count > 0 && (r.Item.IsCategory || e.X <= Split)) r.Item.Expanded = !r.Item.Expanded;
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                base.OnMouseWheel(e);
                if (!bar.Visible) return;
                ScrollTo(bar.Value - Math.Sign(e.Delta) * 3 * RowH);
            }

            void ScrollTo(int v) { bar.Value = Math.Max(0, Math.Min(Math.Max(0, bar.Maximum - bar.LargeChange + 1), v)); }

            protected override bool IsInputKey(Keys k) { return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || base.IsInputKey(k); }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                Build();
                int i = rows.FindIndex(x => x.Item == grid.Selected);
                if (e.KeyCode == Keys.Down && i + 1 < rows.Count) Show(rows[i + 1]);
                else if (e.KeyCode == Keys.Up && i > 0) Show(rows[i - 1]);
                else if (i < 0) return;
                else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) rows[i].Item.Expanded = e.KeyCode == Keys.Right;
                else if ((e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2) && !rows[i].Item.IsCategory) BeginEdit(rows[i]);
            }

            void Show(Row r)
            {
                grid.SelectItem(r.Item);
                if (r.Top < bar.Value) ScrollTo(r.Top);
                else if (r.Top + r.Height > bar.Value + ClientSize.Height) ScrollTo(r.Top + r.Height - ClientSize.Height);
            }

            void BeginEdit(Row r)
            {
                var it = r.Item;
                if (it.ReadOnly) return;
                if (it.Value is bool && it.Constraints.Count == 0) { grid.CommitValue(it, !(bool)it.Value); return; }
                var rc = ValueRect(r);
                editing = it;
                if (it.Constraints.Count > 0)
                {
                    var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = rc, Font = Font };
                    foreach (var c in it.Constraints.list) cb.Items.Add(c.Key ?? "");
                    cb.SelectedIndex = it.Constraints.IndexOf(it.Value);
                    cb.SelectionChangeCommitted += (s, e) => { if (cb.SelectedIndex >= 0) Commit(it.Constraints.list[cb.SelectedIndex].Value ?? it.Constraints.list[cb.SelectedIndex].Key); };
                    cb.Leave += (s, e) => EndEdit(false);
                    editor = cb;
                }
                else
                {
                    bool multi = it.Type == PropertyItemType.PropertyItemMultilineString;
                    var tb = new TextBox { Bounds = rc, Font = Font, Text = it.MaskedText, Multiline = multi, AcceptsReturn = multi };
                    if (multi) { tb.ScrollBars = ScrollBars.Vertical; tb.Height = Math.Max(rc.Height, 4 * RowH); }
                    tb.KeyDown += (s, e) =>
                    {
                        if (e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; EndEdit(false); }
                        else if (e.KeyCode == Keys.Enter && (!multi || e.Control)) { e.SuppressKeyPress = true; EndEdit(true); }
                    };
                    tb.Leave += (s, e) => EndEdit(true);
                    editor = tb;
                }
                Controls.Add(editor);
                editor.BringToFront();
                editor.Focus();
                if (editor is ComboBox box) box.DroppedDown = true;
            }

            // Closes the editor; with commit, a text box's text becomes the item's value.
            void EndEdit(bool commit)
            {
                if (editor == null) return;
                var ed = editor;
                var it = editing;
                editor = null;
                editing = null;
                ed.Visible = false;
                if (ed.ContainsFocus) Focus();
                Controls.Remove(ed);
                grid.Discard(ed);
                if (commit && ed is TextBox tb && tb.Text != it.MaskedText && it.Parse(tb.Text, out object v)) grid.CommitValue(it, v);
            }

            void Commit(object value)
            {
                var it = editing;
                EndEdit(false);
                grid.CommitValue(it, value);
            }
        }
    }

}
