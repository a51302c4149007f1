// Stand-in for Crystal Reports for .NET (CrystalDecisions.Windows.Forms): a report viewer that
// draws the report plainly, with no layout engine. Each section is a band in its background
// colour; its objects stand side by side in it: text and field objects as their names in their
// font and colours, boxes and lines in their colours, styles and thickness.
namespace CrystalDecisions.Windows.Forms
{
    using CrystalDecisions.CrystalReports.Engine;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public enum ToolPanelViewType
    {
        None,
        GroupTree,
        ParameterPanel
    }

    public class CrystalReportViewer : UserControl
    {
        private const int BandHeight = 48;
        private const int SlotWidth = 130;
        private object _ReportSource;

        /// <summary>
        /// These settings are only stored: the stub draws no tool bar, status bar, group tree or
        /// parameter panel, so none of them changes what is shown, unlike the real viewer, where
        /// they show or hide those buttons and panels.
        /// </summary>
        public int ActiveViewIndex { get; set; }
        public int CachedPageNumberPerDoc { get; set; }
        public bool DisplayStatusBar { get; set; }
        public bool EnableDrillDown { get; set; }
        public bool ShowExportButton { get; set; }
        public bool ShowGotoPageButton { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public bool ShowPageNavigateButtons { get; set; }
        public bool ShowParameterPanelButton { get; set; }
        public bool ShowPrintButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowTextSearchButton { get; set; }
        public bool ShowZoomButton { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }

        public CrystalReportViewer()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.Gray;
        }

        /// <summary>
        /// The ReportDocument shown; setting it draws the report again.
        /// </summary>
        public object ReportSource
        {
            get { return _ReportSource; }
            // Only a ReportDocument is drawn here, and any other source leaves the viewer blank,
            // whereas the real viewer also takes the path of a report file.
            set
            {
                _ReportSource = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ReportDocument Report = _ReportSource as ReportDocument;
            if (Report == null)
                return;
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            // The first band starts below the strip that the real viewer's own tool bar takes.
            int Top = 80;
            int Widest = 0;
            foreach (Section ReportSection in Report.ReportDefinition.Sections)
            {
                int Width = 16 + SlotWidth * ReportSection.ReportObjects.Count;
                Widest = System.Math.Max(Widest, Width);
                using (SolidBrush Band = new SolidBrush(ReportSection.SectionFormat.BackgroundColor))
                {
                    e.Graphics.FillRectangle(Band, 8, Top, System.Math.Max(Width, ClientSize.Width - 16), BandHeight);
                }
                for (int i = 0; i < ReportSection.ReportObjects.Count; i++)
                {
                    DrawObject(e.Graphics, ReportSection.ReportObjects[i], new Rectangle(16 + SlotWidth * i, Top + 8, SlotWidth - 12, BandHeight - 16));
                }
                Top += BandHeight + 4;
            }
            AutoScrollMinSize = new Size(Widest + 16, Top + 8);
        }

        /// <summary>
        /// Draws one object in its slot of the section band.
        /// </summary>
        private static void DrawObject(Graphics Canvas, ReportObject Item, Rectangle Slot)
        {
            if (Item.ObjectFormat.EnableSuppress)
                return;
            if (Item is TextualObject)
            {
                TextualObject Textual = (TextualObject)Item;
                using (SolidBrush Back = new SolidBrush(Item.Border.BackgroundColor))
                using (SolidBrush Fore = new SolidBrush(Textual.Color))
                {
                    Canvas.FillRectangle(Back, Slot);
                    Canvas.DrawString(Item.Name, Textual.Font, Fore, Slot);
                }
            }
            else if (Item is DrawingObject)
            {
                DrawingObject Drawing = (DrawingObject)Item;
                if (Item is BoxObject)
                {
                    if (Item.Border.HasDropShadow)
                        Canvas.FillRectangle(Brushes.DimGray, Slot.X + 4, Slot.Y + 4, Slot.Width, Slot.Height);
                    using (SolidBrush Fill = new SolidBrush(((BoxObject)Item).FillColor))
                    {
                        Canvas.FillRectangle(Fill, Slot);
                    }
                }
                using (Pen Outline = CreatePen(Drawing))
                {
                    if (Outline == null)
                        return;
                    if (Item is BoxObject)
                        Canvas.DrawRectangle(Outline, Slot);
                    else
                        Canvas.DrawLine(Outline, Slot.Left, Slot.Top + Slot.Height / 2, Slot.Right, Slot.Top + Slot.Height / 2);
                }
            }
        }

        /// <summary>
        /// The pen for a line style, or null for a style that draws nothing.
        /// </summary>
        private static Pen CreatePen(DrawingObject Drawing)
        {
            Pen Outline = new Pen(Drawing.LineColor, System.Math.Max(1, Drawing.LineThickness));
            switch (Drawing.LineStyle)
            {
                case CrystalDecisions.Shared.LineStyle.SingleLine:
                    break;
                case CrystalDecisions.Shared.LineStyle.DoubleLine:
                    Outline.Width = System.Math.Max(3, Outline.Width * 3);
                    Outline.CompoundArray = new float[] { 0f, 0.33f, 0.67f, 1f };
                    break;
                case CrystalDecisions.Shared.LineStyle.DashLine:
                    Outline.DashStyle = DashStyle.Dash;
                    break;
                case CrystalDecisions.Shared.LineStyle.DotLine:
                    Outline.DashStyle = DashStyle.Dot;
                    break;
                default:
                    Outline.Dispose();
                    return null;
            }
            return Outline;
        }
    }
}
