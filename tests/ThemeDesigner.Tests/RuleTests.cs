/*
 * Checks the rules behind the designer jobs: a theme built from the report and applied back leaves
 * the formatting unchanged, nested groups are numbered from the outside in both the tree and the
 * theme XML, an error reply from the server becomes an exception, and captions follow the
 * operator's language. Formatting turns the report's section and object formatting into text
 * lines, which the round-trip test compares before and after. The form's private methods are
 * reached by name through d.Call.
 */
namespace ThemeDesigner.Tests
{
    using CrystalDecisions.CrystalReports.Engine;
    using NorleNia.HelperClass;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using Xunit;

    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The formatting of every section and object but Line3, which themes are not taken from.
        /// </summary>
        private static List<string> Formatting(Designer d)
        {
            List<string> Lines = new List<string>();
            foreach (Section Band in d.Report.ReportDefinition.Sections)
            {
                // Each section line holds its ARGB background, followed by one line per object in
                // index order, so two lists are equal only if order and every value match.
                Lines.Add(Band.Name + " " + Band.SectionFormat.BackgroundColor.ToArgb());
                for (int i = 0; i < Band.ReportObjects.Count; i++)
                {
                    ReportObject Item = Band.ReportObjects[i];
                    if (Item is TextObject || Item is FieldObject)
                    {
                        // Text and field objects share font, fore color and border background, and
                        // the casts pick the right type for each.
                        Font Shown = Item is TextObject ? ((TextObject)Item).Font : ((FieldObject)Item).Font;
                        Color Fore = Item is TextObject ? ((TextObject)Item).Color : ((FieldObject)Item).Color;
                        Lines.Add(string.Join(" ", Item.Name, Shown.Name, Shown.Size, Shown.Style, Fore.ToArgb(), Item.Border.BackgroundColor.ToArgb()));
                    }
                    if (Item is BoxObject)
                    {
                        BoxObject Box = (BoxObject)Item;
                        Lines.Add(string.Join(" ", Item.Name, Box.FillColor.ToArgb(), Box.LineColor.ToArgb(), Box.LineStyle, Box.LineThickness, Box.Border.HasDropShadow));
                    }
                    if (Item is LineObject && Item.Name != "Line3")
                    {
                        LineObject Line = (LineObject)Item;
                        // A suppressed line is written as "suppressed" instead of its style,
                        // matching the theme's style 0 for it as asserted below.
                        Lines.Add(string.Join(" ", Item.Name, Line.LineColor.ToArgb(), Line.LineThickness, Line.ObjectFormat.EnableSuppress ? "suppressed" : Line.LineStyle.ToString()));
                    }
                }
            }
            return Lines;
        }

        [Fact]
        public void ThemeWrittenFromReportReadsBackTheSame()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    d.ClickLink("Autumn");
                    d.Select("Report Footer 1", "Box Items");
                    // These edits include NoLine on the header lines, which the style 0 check
                    // below reads back.
                    d.Edit("Line Style", "DoubleLine");
                    d.Select("Report Header 1", "Line Items");
                    d.Edit("Line Style", "NoLine");
                    d.Select("Page Header 1", "Text Items");
                    d.Edit("Strike Out", true);
                    List<string> Before = Formatting(d);
                    XmlDocument Theme = new XmlDocument();
                    // BuildXmlThemeFromReport is called by name and returns the theme as an XML
                    // string.
                    Theme.LoadXml((string)d.Call("BuildXmlThemeFromReport"));

                    // A suppressed line is stored as style 0; Line3 and a Fuzzy... text object
                    // leave their kind without an entry.
                    Assert.Equal("0", Theme.SelectSingleNode("//ReportHeader/LineObject/@LineStyle").Value);
                    Assert.Null(Theme.SelectSingleNode("//Detail/LineObject"));
                    Assert.Null(Theme.SelectSingleNode("//PageFooter/TextObject"));

                    // ShowReport runs before the built theme is applied, and afterwards the
                    // formatting must equal the lines taken before.
                    d.Call("ShowReport");
                    d.Call("ShowThemeOnReport", Theme.OuterXml);
                    Assert.Equal(Before, Formatting(d));
                }
            });
        }

        [Fact]
        public void NestedGroupsAreNumberedFromTheOutside()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    string Nested = Path.Combine(d.Store, "nested.rpt");
                    // A minimal report with two nested groups: headers are listed from the outside
                    // in, footers from the inside out.
                    File.WriteAllText(Nested, "<Report><Section Name='GH1' Kind='GroupHeader'/><Section Name='GH2' Kind='GroupHeader'/><Section Name='D' Kind='Detail'/><Section Name='GF2' Kind='GroupFooter'/><Section Name='GF1' Kind='GroupFooter'/></Report>");
                    d.Report.Load(Nested);
                    d.Call("FillTreeView");
                    // Numbers follow nesting depth, not position, so GF2 comes before GF1 but
                    // keeps the number 2.
                    Assert.Equal(new[] { "Group Header 1", "Group Header 2", "Detail Section 1", "Group Footer 2", "Group Footer 1" }, d.Children());

                    XmlDocument Theme = new XmlDocument();
                    Theme.LoadXml((string)d.Call("BuildXmlThemeFromReport"));
                    Assert.Equal(new[] { "GroupHeader1", "GroupHeader2", "Detail1", "GroupFooter2", "GroupFooter1" }, Theme.DocumentElement.ChildNodes.Cast<XmlElement>().Select(Band => Band.GetAttribute("Name")));

                    // BackColor holds Win32 numbers: 255 must turn GF1 red and 65280 must turn GF2
                    // lime, so each numbered name reaches the right nested section.
                    d.Call("ShowThemeOnReport", "<Theme><GroupFooter Name='GroupFooter1' BackColor='255'/><GroupFooter Name='GroupFooter2' BackColor='65280'/></Theme>");
                    Assert.Equal(Color.Red.ToArgb(), d.Section("GF1").SectionFormat.BackgroundColor.ToArgb());
                    Assert.Equal(Color.Lime.ToArgb(), d.Section("GF2").SectionFormat.BackgroundColor.ToArgb());
                }
            });
        }

        [Fact]
        public void ServerErrorReplyBecomesAnException()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    // Asking for a theme with no saved file throws a plain Exception whose message
                    // names the missing XML file.
                    Exception Refused = Assert.Throws<Exception>(() => d.Call("GetThemeFile", "Nowhere"));
                    Assert.Contains("Nowhere.xml", Refused.Message);
                }
            });
        }

        [Fact]
        public void CaptionsAndMessagesInTheOperatorsLanguage()
        {
            string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations");
            Directory.CreateDirectory(Folder);
            // Each line of a translation file holds a source caption and its translation,
            // separated by a tab.
            File.WriteAllLines(Path.Combine(Folder, "fr.txt"), new[] { "Available Themes\tThèmes disponibles", "No Theme\tAucun thème", "Theme Objects\tObjets du thème", "Themes\tThèmes" });
            try
            {
                // LanguageCode is static and shared by the whole process, so the finally block
                // resets it and deletes the folder even when an assert fails.
                Designer.SetStatic("LanguageCode", "fr");
                Ui.Run(() =>
                {
                    using (Designer d = new Designer())
                    {
                        Assert.Equal("Thèmes disponibles", d.Group(0).Caption);
                        Assert.Equal("Aucun thème", d.Links()[0]);
                        Assert.Equal("Objets du thème", d.Node().Text);
                        Assert.Equal("Thèmes", d.Form.Text);
                        // Section captions have no entry in the file and stay in English.
                        Assert.Equal("Report Header 1", d.Children()[0]);

                        // A code with no translation file makes getTranslation return the source
                        // text, and only the call with showMessageBox true has an OK queued for a
                        // box titled Translation.
                        Designer.SetStatic("LanguageCode", "xx");
                        d.Expect("Translation", Designer.Press("OK"));
                        Assert.Equal("File", clsHelper.getTranslation("File", showMessageBox: true));
                        Designer.Pump();
                        Assert.Equal("Save", clsHelper.getTranslation("Save", showMessageBox: false));
                        d.AssertAnswered();
                    }
                });
                // Error texts are read by code after the designer has closed, and the first one
                // quotes its argument.
                Assert.Contains("'Ocean'", clsHelper.getError("420029", "Ocean"));
                Assert.Contains("template", clsHelper.getError("420030"));
            }
            finally
            {
                Designer.SetStatic("LanguageCode", null);
                Directory.Delete(Folder, true);
            }
        }
    }
}
