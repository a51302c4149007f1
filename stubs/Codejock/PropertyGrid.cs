// Stand-in for Codejock's Xtreme PropertyGrid ActiveX control, built on Windows Forms. No registry
// serves the control and ActiveX does not run under Mono. It has only the members that the theme
// designer uses: categories of items, each item edited by its type. Colour values are Win32
// COLORREF integers; a font item's value is a System.Drawing.Font.
namespace XtremePropertyGrid
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    public enum PropertyItemType
    {
        xtpItemTypeCategory,
        xtpItemTypeText,
        xtpItemTypeNumber,
        xtpItemTypeCheckBox,
        xtpItemTypeColor,
        xtpItemTypeFont
    }

    [Flags]
    public enum PropertyItemFlags
    {
        xtpFlagNone = 0,
        xtpFlagHasComboButton = 1
    }

    public enum XTPPropertyGridBorderStyle
    {
        xtpBorderNone,
        xtpBorderFlat
    }

    public interface PropertyGridGlobalSettings
    {
        string License { get; set; }
        XtremeTaskPanel.ResourceImages ResourceImages { get; }
    }

    public class PropertyGridGlobalSettingsClass : XtremeTaskPanel.StandInGlobalSettings, PropertyGridGlobalSettings
    {
    }

    /// <summary>
    /// The font in which an item's value is shown.
    /// </summary>
    public class ValueFont
    {
        private readonly PropertyGridItem Owner;
        private bool _Bold;

        internal ValueFont(PropertyGridItem Owner)
        {
            this.Owner = Owner;
        }

        public bool Bold
        {
            get { return _Bold; }
            set
            {
                _Bold = value;
                Owner.Grid.Changed();
            }
        }
    }

    public class ValueMetrics
    {
        public ValueFont Font { get; private set; }

        internal ValueMetrics(PropertyGridItem Owner)
        {
            Font = new ValueFont(Owner);
        }
    }

    /// <summary>
    /// The values a text item offers in its drop-down, by caption.
    /// </summary>
    public class PropertyGridItemConstraints : IEnumerable
    {
        private readonly PropertyGridItem Owner;
        private readonly List<KeyValuePair<string, int>> List = new List<KeyValuePair<string, int>>();

        internal PropertyGridItemConstraints(PropertyGridItem Owner)
        {
            this.Owner = Owner;
        }

        public int Count
        {
            get { return List.Count; }
        }

        public void Add(string Caption, int Value)
        {
            List.Add(new KeyValuePair<string, int>(Caption, Value));
            Owner.Grid.Changed();
        }

        public IEnumerator GetEnumerator()
        {
            foreach (KeyValuePair<string, int> Constraint in List)
            {
                yield return Constraint.Key;
            }
        }
    }

    /// <summary>
    /// A category, or an item in a category.
    /// </summary>
    public class PropertyGridItem
    {
        internal readonly AxXtremePropertyGrid.AxPropertyGrid Grid;
        internal readonly List<PropertyGridItem> Children = new List<PropertyGridItem>();
        internal Action ShowValue;
        private object _Value;
        private bool _ReadOnly;
        private bool _Expanded;
        private PropertyItemFlags _Flags;

        public string Caption { get; private set; }
        public PropertyItemType Type { get; private set; }
        public int Id { get; set; }
        public PropertyGridItemConstraints Constraints { get; private set; }
        public ValueMetrics ValueMetrics { get; private set; }

        internal PropertyGridItem(AxXtremePropertyGrid.AxPropertyGrid Grid, PropertyItemType Type, string Caption, object Value)
        {
            this.Grid = Grid;
            this.Type = Type;
            this.Caption = Caption;
            _Value = Value;
            Constraints = new PropertyGridItemConstraints(this);
            ValueMetrics = new ValueMetrics(this);
        }

        /// <summary>
        /// The item's value; setting it from code shows it and raises no event.
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                if (ShowValue != null)
                    ShowValue();
            }
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                Grid.Changed();
            }
        }

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                _Expanded = value;
                Grid.Changed();
            }
        }

        public PropertyItemFlags Flags
        {
            get { return _Flags; }
            set
            {
                _Flags = value;
                Grid.Changed();
            }
        }

        public PropertyGridItem AddChildItem(PropertyItemType Type, string Caption, object Value)
        {
            PropertyGridItem Item = Type == PropertyItemType.xtpItemTypeFont ? new PropertyGridItemFont(Grid, Caption, Value) : new PropertyGridItem(Grid, Type, Caption, Value);
            Children.Add(Item);
            Grid.Changed();
            return Item;
        }
    }

    /// <summary>
    /// A font item: its value is a Font, and its members tell that font's face, size and styles.
    /// </summary>
    public class PropertyGridItemFont : PropertyGridItem
    {
        internal PropertyGridItemFont(AxXtremePropertyGrid.AxPropertyGrid Grid, string Caption, object Value)
            : base(Grid, PropertyItemType.xtpItemTypeFont, Caption, Value)
        {
        }

        private Font ItemFont
        {
            get { return (Font)Value; }
        }

        public string FontFaceName
        {
            get { return ItemFont.Name; }
        }

        public float FontSize
        {
            get { return ItemFont.Size; }
        }

        public bool FontBold
        {
            get { return ItemFont.Bold; }
        }

        public bool FontItalic
        {
            get { return ItemFont.Italic; }
        }

        public bool FontUnderline
        {
            get { return ItemFont.Underline; }
        }

        public bool FontStrikeOut
        {
            get { return ItemFont.Strikeout; }
        }
    }

    public class PropertyGridCategories
    {
        private readonly AxXtremePropertyGrid.AxPropertyGrid Grid;
        internal readonly List<PropertyGridItem> List = new List<PropertyGridItem>();

        internal PropertyGridCategories(AxXtremePropertyGrid.AxPropertyGrid Grid)
        {
            this.Grid = Grid;
        }

        public void Clear()
        {
            List.Clear();
            Grid.Changed();
        }
    }
}

namespace AxXtremePropertyGrid
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using XtremePropertyGrid;

    public class _DPropertyGridEvents_ValueChangedEvent
    {
        public PropertyGridItem item;

        public _DPropertyGridEvents_ValueChangedEvent(PropertyGridItem item)
        {
            this.item = item;
        }
    }

    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);

    /// <summary>
    /// The property grid: a header row for each category and, below it, a caption and an editor
    /// for each of its items. A user's edit sets the item's value and raises ValueChanged.
    /// </summary>
    public class AxPropertyGrid : UserControl, ISupportInitialize
    {
        private const int RowHeight = 24;
        private bool RebuildPending;
        private XTPPropertyGridBorderStyle _BorderStyle;

        public PropertyGridCategories Categories { get; private set; }
        /// <summary>
        /// Kept but never read in this stub, so persisted designer state has no effect; an AxHost
        /// applies the OcxState it is given to the ActiveX control it wraps.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public bool NavigateItems { get; set; }
        public bool NavigateCaptions { get; set; }
        public XtremeTaskPanel.StandInVisualTheme VisualTheme { get; set; }

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;

        public AxPropertyGrid()
        {
            Categories = new PropertyGridCategories(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public new XTPPropertyGridBorderStyle BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
                base.BorderStyle = value == XTPPropertyGridBorderStyle.xtpBorderNone ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// BeginInit and EndInit are empty in this stub, so the grid is usable as soon as it is
        /// constructed; in an AxHost wrapper, EndInit is where the ActiveX control finishes its
        /// start-up.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public PropertyGridItem AddCategory(string Caption)
        {
            PropertyGridItem Category = new PropertyGridItem(this, PropertyItemType.xtpItemTypeCategory, Caption, null);
            Category.Expanded = true;
            Categories.List.Add(Category);
            Changed();
            return Category;
        }

        /// <summary>
        /// The first category or item with the caption, or null.
        /// </summary>
        public PropertyGridItem FindItem(string Caption)
        {
            foreach (PropertyGridItem Category in Categories.List)
            {
                if (Category.Caption == Caption)
                    return Category;
                PropertyGridItem Item = Category.Children.Find(delegate (PropertyGridItem Child) { return Child.Caption == Caption; });
                if (Item != null)
                    return Item;
            }
            return null;
        }

        /// <summary>
        /// Builds the rows again once the current changes are done.
        /// </summary>
        internal void Changed()
        {
            if (!RebuildPending && IsHandleCreated)
            {
                RebuildPending = true;
                BeginInvoke(new MethodInvoker(Rebuild));
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Changed();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        private void Rebuild()
        {
            RebuildPending = false;
            SuspendLayout();
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }
            int Top = 0;
            int Width = ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            int CaptionWidth = Width * 9 / 20;
            bool Office = VisualTheme == XtremeTaskPanel.StandInVisualTheme.Office;
            foreach (PropertyGridItem Category in Categories.List)
            {
                Label Header = new Label();
                Header.Text = (Category.Expanded ? "- " : "+ ") + Category.Caption;
                Header.Font = new Font(Font, FontStyle.Bold);
                Header.BackColor = Office ? Color.LightSteelBlue : Color.Gainsboro;
                Header.SetBounds(0, Top, Width, RowHeight);
                Header.Click += delegate { Category.Expanded = !Category.Expanded; };
                Controls.Add(Header);
                Top += RowHeight;
                foreach (PropertyGridItem Item in Category.Children)
                {
                    Item.ShowValue = null;
                }
                if (!Category.Expanded)
                    continue;
                foreach (PropertyGridItem Item in Category.Children)
                {
                    Label ItemCaption = new Label();
                    ItemCaption.Text = Item.Caption;
                    ItemCaption.TextAlign = ContentAlignment.MiddleLeft;
                    ItemCaption.SetBounds(8, Top, CaptionWidth - 8, RowHeight);
                    Controls.Add(ItemCaption);
                    Control Editor = CreateEditor(Item);
                    Editor.Enabled = !Item.ReadOnly || Editor is TextBox;
                    if (Item.ValueMetrics.Font.Bold)
                        Editor.Font = new Font(Font, FontStyle.Bold);
                    Editor.SetBounds(CaptionWidth, Top + 1, Width - CaptionWidth - 2, RowHeight - 2);
                    Controls.Add(Editor);
                    Top += RowHeight;
                }
            }
            AutoScrollMinSize = new Size(0, Top);
            ResumeLayout();
        }

        /// <summary>
        /// The editor for an item's type. Each one shows the value when it changes and reports a
        /// user's edit through Commit.
        /// </summary>
        private Control CreateEditor(PropertyGridItem Item)
        {
            bool Showing = false;
            switch (Item.Type)
            {
                case PropertyItemType.xtpItemTypeCheckBox:
                    CheckBox Check = new CheckBox();
                    Item.ShowValue = delegate { Showing = true; Check.Checked = Convert.ToBoolean(Item.Value); Showing = false; };
                    Check.CheckedChanged += delegate { if (!Showing) Commit(Item, Check.Checked); };
                    Item.ShowValue();
                    return Check;
                case PropertyItemType.xtpItemTypeNumber:
                    NumericUpDown Number = new NumericUpDown();
                    Number.Minimum = int.MinValue;
                    Number.Maximum = int.MaxValue;
                    Item.ShowValue = delegate { Showing = true; Number.Value = Convert.ToDecimal(Item.Value); Showing = false; };
                    Number.ValueChanged += delegate { if (!Showing) Commit(Item, (int)Number.Value); };
                    Item.ShowValue();
                    return Number;
                case PropertyItemType.xtpItemTypeColor:
                    Button Swatch = new Button();
                    Swatch.FlatStyle = FlatStyle.Flat;
                    Item.ShowValue = delegate { Swatch.BackColor = ColorTranslator.FromWin32(Convert.ToInt32(Item.Value)); };
                    Swatch.Click += delegate
                    {
                        using (ColorDialog Dialog = new ColorDialog())
                        {
                            Dialog.Color = Swatch.BackColor;
                            if (Dialog.ShowDialog(this) == DialogResult.OK)
                                Commit(Item, ColorTranslator.ToWin32(Dialog.Color));
                        }
                    };
                    Item.ShowValue();
                    return Swatch;
                case PropertyItemType.xtpItemTypeFont:
                    Button FontButton = new Button();
                    Item.ShowValue = delegate { FontButton.Text = ((PropertyGridItemFont)Item).FontFaceName + ", " + ((PropertyGridItemFont)Item).FontSize; };
                    FontButton.Click += delegate
                    {
                        using (FontDialog Dialog = new FontDialog())
                        {
                            Dialog.ShowEffects = true;
                            Dialog.Font = (Font)Item.Value;
                            if (Dialog.ShowDialog(this) == DialogResult.OK)
                                Commit(Item, Dialog.Font);
                        }
                    };
                    Item.ShowValue();
                    return FontButton;
                default:
                    if (Item.Constraints.Count > 0 && !Item.ReadOnly)
                    {
                        ComboBox Choice = new ComboBox();
                        Choice.DropDownStyle = ComboBoxStyle.DropDownList;
                        foreach (string Caption in Item.Constraints)
                        {
                            Choice.Items.Add(Caption);
                        }
                        Item.ShowValue = delegate { Showing = true; Choice.SelectedItem = Convert.ToString(Item.Value); Showing = false; };
                        Choice.SelectedIndexChanged += delegate { if (!Showing) Commit(Item, Choice.SelectedItem); };
                        Item.ShowValue();
                        return Choice;
                    }
                    TextBox Text = new TextBox();
                    Text.ReadOnly = Item.ReadOnly;
                    Item.ShowValue = delegate { Text.Text = Convert.ToString(Item.Value); };
                    Text.Validated += delegate { if (Text.Text != Convert.ToString(Item.Value)) Commit(Item, Text.Text); };
                    Text.KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter && Text.Text != Convert.ToString(Item.Value)) Commit(Item, Text.Text); };
                    Item.ShowValue();
                    return Text;
            }
        }

        /// <summary>
        /// Takes a user's edit: sets the item's value and raises ValueChanged.
        /// </summary>
        private void Commit(PropertyGridItem Item, object NewValue)
        {
            Item.Value = NewValue;
            if (ValueChanged != null)
                ValueChanged(this, new _DPropertyGridEvents_ValueChangedEvent(Item));
        }
    }
}
