// Stand-in for Crystal Reports for .NET (CrystalDecisions.CrystalReports.Engine): a report
// document with sections and report objects, holding only the members that the theme designer
// uses. It is no report engine: there is no data, no formula and no layout.
//
// ReportDocument.Load reads this stand-in's own plain XML report file:
//
//   <Report>
//     <Section Name="ReportHeaderSection1" Kind="ReportHeader" BackgroundColor="White">
//       <TextObject Name="Text1" FontName="DejaVu Sans" FontSize="12" FontStyle="Bold"
//                   Color="Black" BackgroundColor="White" />
//       <FieldObject Name="Field1" ... the same attributes as TextObject ... />
//       <LineObject Name="Line1" LineColor="Black" LineStyle="SingleLine" LineThickness="1"
//                   Suppress="false" />
//       <BoxObject Name="Box1" LineColor="Black" FillColor="White" LineStyle="SingleLine"
//                  LineThickness="1" DropShadow="false" />
//     </Section>
//     ...
//   </Report>
//
// Sections come in file order; Kind is an AreaSectionKind name. Each object element is named
// after its ReportObjectKind. Colours are HTML colours ("Navy", "#336699"), FontStyle is a list
// of System.Drawing.FontStyle names ("Bold, Italic"), LineStyle a LineStyle name. A missing
// attribute takes the default shown by ReadObject. Changes made to a loaded document stay in
// memory; the file is never written.
namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Xml;

    /// <summary>
    /// A report loaded from a file.
    /// </summary>
    public class ReportDocument : IDisposable
    {
        public ReportDefinition ReportDefinition { get; private set; }

        public ReportDocument()
        {
            ReportDefinition = new ReportDefinition();
        }

        /// <summary>
        /// Reads the sections and objects of the report file at the path.
        /// </summary>
        public void Load(string path)
        {
            XmlDocument Report = new XmlDocument();
            Report.Load(path);
            ReportDefinition = new ReportDefinition();
            foreach (XmlElement SectionNode in Report.DocumentElement.SelectNodes("Section"))
            {
                Section NewSection = new Section(SectionNode.GetAttribute("Name"), (AreaSectionKind)Enum.Parse(typeof(AreaSectionKind), SectionNode.GetAttribute("Kind")));
                NewSection.SectionFormat.BackgroundColor = ReadColor(SectionNode, "BackgroundColor", Color.White);
                foreach (XmlNode ObjectNode in SectionNode.ChildNodes)
                {
                    if (ObjectNode is XmlElement)
                        NewSection.ReportObjects.Add(ReadObject((XmlElement)ObjectNode));
                }
                ReportDefinition.Sections.Add(NewSection);
            }
        }

        /// <summary>
        /// Creates the report object that an element names and sets its values.
        /// </summary>
        private static ReportObject ReadObject(XmlElement ObjectNode)
        {
            ReportObject NewObject = (ReportObject)Activator.CreateInstance(Type.GetType(typeof(ReportObject).Namespace + "." + ObjectNode.Name, true));
            NewObject.Name = ObjectNode.GetAttribute("Name");
            NewObject.Border.BackgroundColor = ReadColor(ObjectNode, "BackgroundColor", Color.White);
            NewObject.Border.HasDropShadow = ObjectNode.GetAttribute("DropShadow") == "true";
            NewObject.ObjectFormat.EnableSuppress = ObjectNode.GetAttribute("Suppress") == "true";
            if (NewObject is TextualObject)
            {
                TextualObject Textual = (TextualObject)NewObject;
                string FontStyleText = ObjectNode.GetAttribute("FontStyle");
                FontStyle Style = FontStyleText == "" ? FontStyle.Regular : (FontStyle)Enum.Parse(typeof(FontStyle), FontStyleText);
                string FontSize = ObjectNode.GetAttribute("FontSize");
                Textual.ApplyFont(new Font(ObjectNode.HasAttribute("FontName") ? ObjectNode.GetAttribute("FontName") : "DejaVu Sans", FontSize == "" ? 10f : Convert.ToSingle(FontSize, System.Globalization.CultureInfo.InvariantCulture), Style));
                Textual.Color = ReadColor(ObjectNode, "Color", Color.Black);
            }
            if (NewObject is DrawingObject)
            {
                DrawingObject Drawing = (DrawingObject)NewObject;
                Drawing.LineColor = ReadColor(ObjectNode, "LineColor", Color.Black);
                Drawing.LineStyle = ObjectNode.HasAttribute("LineStyle") ? (LineStyle)Enum.Parse(typeof(LineStyle), ObjectNode.GetAttribute("LineStyle")) : LineStyle.SingleLine;
                Drawing.LineThickness = ObjectNode.HasAttribute("LineThickness") ? Int32.Parse(ObjectNode.GetAttribute("LineThickness")) : 1;
            }
            if (NewObject is BoxObject)
                ((BoxObject)NewObject).FillColor = ReadColor(ObjectNode, "FillColor", Color.White);
            return NewObject;
        }

        private static Color ReadColor(XmlElement Node, string Name, Color Default)
        {
            return Node.HasAttribute(Name) ? ColorTranslator.FromHtml(Node.GetAttribute(Name)) : Default;
        }

        /// <summary>
        /// Releases the loaded report.
        /// </summary>
        public void Close()
        {
            ReportDefinition = new ReportDefinition();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class ReportDefinition
    {
        public Sections Sections { get; private set; }

        public ReportDefinition()
        {
            Sections = new Sections();
        }
    }

    /// <summary>
    /// The report's sections in report order, also found by name.
    /// </summary>
    public class Sections : IEnumerable
    {
        private readonly List<Section> Items = new List<Section>();

        public Section this[string Name]
        {
            get { return Items.Find(delegate (Section Item) { return Item.Name == Name; }); }
        }

        internal void Add(Section NewSection)
        {
            Items.Add(NewSection);
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Section
    {
        public string Name { get; private set; }
        public AreaSectionKind Kind { get; private set; }
        public SectionFormat SectionFormat { get; private set; }
        public ReportObjects ReportObjects { get; private set; }

        internal Section(string Name, AreaSectionKind Kind)
        {
            this.Name = Name;
            this.Kind = Kind;
            SectionFormat = new SectionFormat();
            ReportObjects = new ReportObjects();
        }
    }

    public class SectionFormat
    {
        public Color BackgroundColor { get; set; }
    }

    /// <summary>
    /// A section's objects in report order.
    /// </summary>
    public class ReportObjects
    {
        private readonly List<ReportObject> Items = new List<ReportObject>();

        public ReportObject this[int Index]
        {
            get { return Items[Index]; }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        internal void Add(ReportObject NewObject)
        {
            Items.Add(NewObject);
        }
    }

    public class Border
    {
        public Color BackgroundColor { get; set; }
        public bool HasDropShadow { get; set; }
    }

    public class ObjectFormat
    {
        public bool EnableSuppress { get; set; }
    }

    /// <summary>
    /// The base of every report object.
    /// </summary>
    public abstract class ReportObject
    {
        public string Name { get; set; }
        public Border Border { get; private set; }
        public ObjectFormat ObjectFormat { get; private set; }

        protected ReportObject()
        {
            Border = new Border();
            ObjectFormat = new ObjectFormat();
        }
    }

    /// <summary>
    /// The members shared by objects that show text.
    /// </summary>
    public abstract class TextualObject : ReportObject
    {
        public Font Font { get; private set; }
        public Color Color { get; set; }

        public void ApplyFont(Font NewFont)
        {
            Font = NewFont;
        }
    }

    /// <summary>
    /// The members shared by lines and boxes.
    /// </summary>
    public abstract class DrawingObject : ReportObject
    {
        public Color LineColor { get; set; }
        public LineStyle LineStyle { get; set; }
        public int LineThickness { get; set; }
    }

    public class TextObject : TextualObject
    {
    }

    public class FieldObject : TextualObject
    {
    }

    public class LineObject : DrawingObject
    {
    }

    public class BoxObject : DrawingObject
    {
        public Color FillColor { get; set; }
    }

    public class BlobFieldObject : ReportObject
    {
    }

    public class CrossTabObject : ReportObject
    {
    }

    public class GraphicObject : ReportObject
    {
    }

    public class MapObject : ReportObject
    {
    }

    public class OlapGridObject : ReportObject
    {
    }

    public class SubreportObject : ReportObject
    {
    }
}
