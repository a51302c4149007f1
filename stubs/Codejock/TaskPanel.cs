// Stand-in for Codejock's Xtreme TaskPanel ActiveX control, built on Windows Forms. No registry
// serves the control and ActiveX does not run under Mono. It has only the members that the theme
// designer uses: groups stacked from the top, each a header and its items, which are links, or
// Windows Forms controls hosted through their window handle.
namespace XtremeTaskPanel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public enum XTPTaskPanelItemType
    {
        xtpTaskItemTypeLink,
        xtpTaskItemTypeText,
        xtpTaskItemTypeControl
    }

    /// <summary>
    /// The looks that the stand-in controls take: the colours of their headers.
    /// </summary>
    public enum StandInVisualTheme
    {
        Classic,
        Office
    }

    /// <summary>
    /// The style file that images are taken from. The stand-in draws no images: it keeps the
    /// names and tells whether the file is there.
    /// </summary>
    public class ResourceImages
    {
        public string FileName { get; private set; }
        public string IniSection { get; private set; }

        public bool LoadFromFile(string Path, string Ini)
        {
            FileName = Path;
            IniSection = Ini;
            return System.IO.File.Exists(Path);
        }
    }

    public interface TaskPanelGlobalSettings
    {
        string License { get; set; }
        ResourceImages ResourceImages { get; }
    }

    /// <summary>
    /// The global settings of either control. It keeps the licence string it is given; the
    /// stand-in has no licence logic and checks nothing.
    /// </summary>
    public abstract class StandInGlobalSettings
    {
        private readonly ResourceImages Images = new ResourceImages();

        public string License { get; set; }

        public ResourceImages ResourceImages
        {
            get { return Images; }
        }
    }

    public class TaskPanelGlobalSettingsClass : StandInGlobalSettings, TaskPanelGlobalSettings
    {
    }

    public class TaskPanelGroups
    {
        private readonly AxXtremeTaskPanel.AxTaskPanel Owner;
        internal readonly List<TaskPanelGroup> List = new List<TaskPanelGroup>();

        internal TaskPanelGroups(AxXtremeTaskPanel.AxTaskPanel Owner)
        {
            this.Owner = Owner;
        }

        public TaskPanelGroup Add(int Id, string Caption)
        {
            TaskPanelGroup Group = new TaskPanelGroup(Owner, Id, Caption);
            List.Add(Group);
            Owner.PerformLayout();
            return Group;
        }

        public TaskPanelGroup Find(int Id)
        {
            return List.Find(delegate (TaskPanelGroup Group) { return Group.Id == Id; });
        }
    }

    /// <summary>
    /// A group: its header, and its items below it while it is unfolded.
    /// </summary>
    public class TaskPanelGroup
    {
        internal readonly AxXtremeTaskPanel.AxTaskPanel Owner;
        internal readonly Label Header = new Label();
        internal bool Folded;

        public int Id { get; private set; }
        public TaskPanelGroupItems Items { get; private set; }
        public object Tag { get; set; }
        public bool Expandable { get; set; }

        internal TaskPanelGroup(AxXtremeTaskPanel.AxTaskPanel Owner, int Id, string Caption)
        {
            this.Owner = Owner;
            this.Id = Id;
            Items = new TaskPanelGroupItems(this);
            Header.Text = Caption;
            Header.Font = new Font(Owner.Font, FontStyle.Bold);
            Header.TextAlign = ContentAlignment.MiddleLeft;
            Header.Click += delegate { Owner.OnHeaderClick(this); };
            Owner.Controls.Add(Header);
            Owner.ColourHeader(this);
        }

        public string Caption
        {
            get { return Header.Text; }
            set { Header.Text = value; }
        }

        public string Tooltip
        {
            get { return Owner.Tips.GetToolTip(Header); }
            set { Owner.Tips.SetToolTip(Header, value); }
        }

        private bool _Special;

        /// <summary>
        /// A special group has a header of its own colour.
        /// </summary>
        public bool Special
        {
            get { return _Special; }
            set
            {
                _Special = value;
                Owner.ColourHeader(this);
            }
        }
    }

    public class TaskPanelGroupItems : IEnumerable
    {
        internal readonly TaskPanelGroup Group;
        internal readonly List<TaskPanelGroupItem> List = new List<TaskPanelGroupItem>();

        internal TaskPanelGroupItems(TaskPanelGroup Group)
        {
            this.Group = Group;
        }

        /// <summary>
        /// Adds an item. A link item shows as a link that raises ItemClick; a control item shows
        /// the control whose handle it is given.
        /// </summary>
        public TaskPanelGroupItem Add(int Id, string Caption, XTPTaskPanelItemType Type, object Image)
        {
            TaskPanelGroupItem Item = new TaskPanelGroupItem(this, Id, Type);
            if (Type == XTPTaskPanelItemType.xtpTaskItemTypeLink)
            {
                LinkLabel Link = new LinkLabel();
                Link.LinkClicked += delegate { Group.Owner.OnItemClick(Item); };
                Item.View = Link;
            }
            else
            {
                Item.View = new Label();
            }
            Item.View.Text = Caption;
            List.Add(Item);
            Group.Owner.Controls.Add(Item.View);
            Group.Owner.PerformLayout();
            return Item;
        }

        public void Clear()
        {
            foreach (TaskPanelGroupItem Item in List)
            {
                Group.Owner.Controls.Remove(Item.View);
            }
            List.Clear();
            Group.Owner.PerformLayout();
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class TaskPanelGroupItem
    {
        private readonly TaskPanelGroupItems Owner;
        internal Control View;

        public int Id { get; private set; }
        public XTPTaskPanelItemType Type { get; private set; }

        internal TaskPanelGroupItem(TaskPanelGroupItems Owner, int Id, XTPTaskPanelItemType Type)
        {
            this.Owner = Owner;
            this.Id = Id;
            this.Type = Type;
        }

        public TaskPanelGroup Group
        {
            get { return Owner.Group; }
        }

        /// <summary>
        /// The one-based position of the item in its group.
        /// </summary>
        public int Index
        {
            get { return Owner.List.IndexOf(this) + 1; }
        }

        public string Caption
        {
            get { return View.Text; }
            set { View.Text = value; }
        }

        /// <summary>
        /// The window handle of the control that the item hosts; setting it moves that control
        /// into the group.
        /// </summary>
        public int Handle
        {
            get { return View.Handle.ToInt32(); }
            set
            {
                AxXtremeTaskPanel.AxTaskPanel Panel = Owner.Group.Owner;
                Panel.Controls.Remove(View);
                View = Control.FromHandle(new IntPtr(value));
                Panel.Controls.Add(View);
                Panel.PerformLayout();
            }
        }
    }
}

namespace AxXtremeTaskPanel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using XtremeTaskPanel;

    public class _DTaskPanelEvents_ItemClickEvent
    {
        public TaskPanelGroupItem item;

        public _DTaskPanelEvents_ItemClickEvent(TaskPanelGroupItem item)
        {
            this.item = item;
        }
    }

    public delegate void _DTaskPanelEvents_ItemClickEventHandler(object sender, _DTaskPanelEvents_ItemClickEvent e);

    public class _DTaskPanelEvents_GroupExpandingEvent
    {
        public TaskPanelGroup group;
        public bool cancel;

        public _DTaskPanelEvents_GroupExpandingEvent(TaskPanelGroup group)
        {
            this.group = group;
        }
    }

    public delegate void _DTaskPanelEvents_GroupExpandingEventHandler(object sender, _DTaskPanelEvents_GroupExpandingEvent e);

    /// <summary>
    /// The task panel: it lays its groups out from the top, one below the other.
    /// </summary>
    public class AxTaskPanel : UserControl, ISupportInitialize
    {
        private const int HeaderHeight = 26;
        private const int LinkHeight = 20;
        private StandInVisualTheme _VisualTheme;
        internal readonly ToolTip Tips = new ToolTip();

        public TaskPanelGroups Groups { get; private set; }
        public AxHost.State OcxState { get; set; }
        public bool Expandable { get; set; }

        public event _DTaskPanelEvents_ItemClickEventHandler ItemClick;
        public event _DTaskPanelEvents_GroupExpandingEventHandler GroupExpanding;

        public AxTaskPanel()
        {
            Groups = new TaskPanelGroups(this);
            Expandable = true;
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public StandInVisualTheme VisualTheme
        {
            get { return _VisualTheme; }
            set
            {
                _VisualTheme = value;
                foreach (TaskPanelGroup Group in Groups.List)
                {
                    ColourHeader(Group);
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Colours a group's header after the visual theme and whether the group is special.
        /// </summary>
        internal void ColourHeader(TaskPanelGroup Group)
        {
            bool Office = _VisualTheme == StandInVisualTheme.Office;
            Group.Header.BackColor = Group.Special ? (Office ? Color.RoyalBlue : Color.DarkSlateGray) : (Office ? Color.LightSteelBlue : Color.Gainsboro);
            Group.Header.ForeColor = Group.Special ? Color.White : Color.Black;
        }

        internal void OnItemClick(TaskPanelGroupItem Item)
        {
            if (ItemClick != null)
                ItemClick(this, new _DTaskPanelEvents_ItemClickEvent(Item));
        }

        /// <summary>
        /// A click on a header raises GroupExpanding; unless it is cancelled, and while the panel
        /// is expandable, the group folds or unfolds.
        /// </summary>
        internal void OnHeaderClick(TaskPanelGroup Group)
        {
            _DTaskPanelEvents_GroupExpandingEvent e = new _DTaskPanelEvents_GroupExpandingEvent(Group);
            if (GroupExpanding != null)
                GroupExpanding(this, e);
            if (!e.cancel && Expandable)
            {
                Group.Folded = !Group.Folded;
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (Groups == null)
                return;
            int Top = AutoScrollPosition.Y;
            // The width leaves room for the vertical scroll bar, so that nothing needs a horizontal one.
            int Width = ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            foreach (TaskPanelGroup Group in Groups.List)
            {
                Group.Header.SetBounds(0, Top, Width, HeaderHeight);
                Top += HeaderHeight + 2;
                foreach (TaskPanelGroupItem Item in Group.Items.List)
                {
                    Item.View.Visible = !Group.Folded;
                    if (Group.Folded)
                        continue;
                    if (Item.Type == XTPTaskPanelItemType.xtpTaskItemTypeControl)
                    {
                        // A hosted control takes the group's width and keeps its height,
                        // whatever its own docking and sizing say.
                        Item.View.Dock = DockStyle.None;
                        Item.View.AutoSize = false;
                        Item.View.SetBounds(4, Top, Width - 8, Item.View.Height);
                        Top += Item.View.Height + 2;
                    }
                    else
                    {
                        Item.View.SetBounds(12, Top, Width - 16, LinkHeight);
                        Top += LinkHeight;
                    }
                }
                Top += 6;
            }
            AutoScrollMinSize = new Size(0, Top - AutoScrollPosition.Y);
            base.OnLayout(e);
        }
    }
}
