/*
 * Drives the theme designer through each user job (opening, applying a theme, inspecting and
 * editing properties, saving, switching themes and closing) and checks the report, tree, property
 * grid, title bar and saved theme files afterwards. Each test runs its body through Ui.Run and
 * builds a Designer in a using block, so the form is disposed even when an assert fails. A dialog
 * that a click will raise is scripted first with Expect, which takes its caption and the button to
 * press, and AssertAnswered is called after the click. Saved themes are read back from their XML
 * files by StoredTheme.
 */
namespace ThemeDesigner.Tests
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using NorleNia.HelperClass;
    using NorleNia.Themes;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using Xunit;

    /// <summary>
    /// One test for each job of the designer, started as Program starts it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The ARGB form of the Ocean report header background, built from the same Win32 color
        /// number that J3 reads from the property grid and J6 finds in the saved theme.
        /// </summary>
        private static readonly int Ocean = ColorTranslator.FromWin32(7949855).ToArgb();
        /// <summary>
        /// Red as a Win32 color number, the form that property grid edits take; J5 and J7 compare
        /// its decimal text with the BackColor attribute of the saved theme.
        /// </summary>
        private static readonly int Red = ColorTranslator.ToWin32(Color.Red);
        /// <summary>
        /// Property grid captions of the four font styles, spelled as the grid shows them,
        /// including the space in Under Line and Strike Out, because Edit finds items by caption.
        /// </summary>
        private static readonly string[] Styles = { "Bold", "Italic", "Under Line", "Strike Out" };
        /// <summary>
        /// All four styles together, so that unticking every entry of Styles can be shown to bring
        /// a font back to Regular.
        /// </summary>
        private const FontStyle AllStyles = FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout;

        /// <summary>
        /// Reads one value from a saved theme at CustomizedThemes/Name.xml under the designer's
        /// store; XPath must match an attribute or text node, because a missing match makes
        /// SelectSingleNode return null and the Value read throw.
        /// </summary>
        private static string StoredTheme(Designer d, string Name, string XPath)
        {
            XmlDocument Stored = new XmlDocument();
            Stored.Load(Path.Combine(d.Store, "CustomizedThemes", Name + ".xml"));
            return Stored.SelectSingleNode(XPath).Value;
        }

        [Fact]
        public void J1_OpenListsThemesAndSectionTree()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer("Mine"))
                {
                    // The viewer must hold the very report object the designer exposes, because
                    // the tests read formatting back through d.Report.
                    Assert.Same(d.Report, d.Get<CrystalDecisions.Windows.Forms.CrystalReportViewer>("crTemplateDesignerViewer").ReportSource);
                    Assert.Equal("Available Themes", d.Group(0).Caption);
                    // The built-in themes come first, then the customised theme named in the
                    // Designer constructor.
                    Assert.Equal(new[] { "No Theme", "Autumn", "Ocean", "Mine" }, d.Links());
                    // Each section node is captioned with its kind and a counter per kind, in
                    // report order.
                    Assert.Equal(new[] { "Report Header 1", "Page Header 1", "Group Header 1", "Detail Section 1", "Group Footer 1", "Page Footer 1", "Report Footer 1" }, d.Children());
                    Assert.Equal(new[] { "Text Items", "Box Items", "Line Items" }, d.Children("Report Header 1"));
                    // The line Line3 and the text objects named Fuzzy... get no node.
                    Assert.Equal(new[] { "Database Items" }, d.Children("Detail Section 1"));
                    Assert.Equal(new[] { "Database Items" }, d.Children("Page Footer 1"));
                }
            });
        }

        [Fact]
        public void J2_ApplyThemeOnceThenFromCache()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    d.ClickLink("Ocean");
                    Assert.Equal("Themes - Ocean", d.Form.Text);
                    Assert.Equal(Ocean, d.Section("ReportHeaderSection1").SectionFormat.BackgroundColor.ToArgb());
                    TextObject Title = d.Object<TextObject>("ReportHeaderSection1", "ReportTitle");
                    Assert.Equal("DejaVu Sans", Title.Font.Name);
                    Assert.True(Title.Font.Bold);
                    Assert.Equal(Color.White.ToArgb(), Title.Color.ToArgb());
                    BoxObject TotalBox = d.Object<BoxObject>("ReportFooterSection1", "TotalBox");
                    Assert.Equal(LineStyle.SingleLine, TotalBox.LineStyle);
                    Assert.True(TotalBox.Border.HasDropShadow);
                    Assert.Equal(2, d.Object<LineObject>("GroupFooterSection1", "Line4").LineThickness);
                    Assert.Equal(Color.Gray.ToArgb(), d.Object<TextObject>("PageHeaderSection1", "FuzzyRunDate").Color.ToArgb());
                    // Applying a theme is not an edit, so Save stays disabled.
                    Assert.False(d.Get<ToolStripButton>("tsSave").Enabled);

                    d.ClickLink("No Theme");
                    Assert.Equal(Color.White.ToArgb(), d.Section("ReportHeaderSection1").SectionFormat.BackgroundColor.ToArgb());
                    // With the server stopped, applying Ocean a second time can only succeed from
                    // what the first application kept.
                    d.StopServer();
                    d.ClickLink("Ocean");
                    Assert.Equal(Ocean, d.Section("ReportHeaderSection1").SectionFormat.BackgroundColor.ToArgb());
                    d.AssertAnswered();
                }
            });
        }

        [Fact]
        public void J3_InspectShowsCurrentValues()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    d.ClickLink("Ocean");
                    // A section node's properties appear in the third group, whose caption follows
                    // the selected node.
                    d.Select("Report Header 1");
                    Assert.Equal("Report Header 1", d.Group(2).Caption);
                    // The grid holds colors as Win32 numbers, so this is the number behind the
                    // Ocean constant.
                    Assert.Equal(7949855, Convert.ToInt32(d.Item("Background Color").Value));

                    d.Select("Report Header 1", "Text Items");
                    Assert.Equal("Report Header 1 {Text Items}", d.Group(2).Caption);
                    Assert.Equal(ColorTranslator.ToWin32(Color.White), Convert.ToInt32(d.Item("Fore Color").Value));
                    Assert.Equal("DejaVu Sans", ((XtremePropertyGrid.PropertyGridItemFont)d.Item("Font Settings")).FontFaceName);
                    Assert.Equal(true, d.Item("Bold").Value);

                    d.Select("Group Footer 1", "Database Items");
                    Assert.Equal(11f, ((XtremePropertyGrid.PropertyGridItemFont)d.Item("Font Settings")).FontSize);

                    d.Select("Report Header 1", "Box Items");
                    // The HTML color is converted to a Win32 number because the grid holds
                    // Background Color in that form.
                    Assert.Equal(ColorTranslator.ToWin32(ColorTranslator.FromHtml("#BDD7EE")), Convert.ToInt32(d.Item("Background Color").Value));
                    Assert.Equal("SingleLine", d.Item("Line Style").Value);

                    d.Select("Report Header 1", "Line Items");
                    Assert.Equal(ColorTranslator.ToWin32(Color.White), Convert.ToInt32(d.Item("Line Color").Value));
                    Assert.Equal(2, Convert.ToInt32(d.Item("Line Thickness").Value));
                }
            });
        }

        [Fact]
        public void J4_EditAppliesToEveryObjectOfTheKind()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    // No theme is applied here, so the edits land on the report as it was loaded.
                    d.Select("Report Footer 1");
                    d.Edit("Background Color", Red);
                    Assert.Equal(Color.Red.ToArgb(), d.Section("ReportFooterSection1").SectionFormat.BackgroundColor.ToArgb());
                    // A trailing " *" in the title marks unsaved changes.
                    Assert.EndsWith(" *", d.Form.Text);

                    d.Select("Page Header 1", "Text Items");
                    d.Edit("Italic", true);
                    Assert.True(d.Object<TextObject>("PageHeaderSection1", "CustomerHeading").Font.Italic);
                    Assert.True(d.Object<TextObject>("PageHeaderSection1", "CityHeading").Font.Italic);
                    // FuzzyRunDate has no node in the tree, and an edit to its kind leaves it as
                    // it was.
                    Assert.False(d.Object<TextObject>("PageHeaderSection1", "FuzzyRunDate").Font.Italic);

                    // Unticking a style takes it off every object of the kind, also off those without it.
                    d.Object<TextObject>("PageHeaderSection1", "CustomerHeading").ApplyFont(new Font("DejaVu Sans", 10f, AllStyles));
                    d.Object<TextObject>("PageHeaderSection1", "CityHeading").ApplyFont(new Font("DejaVu Sans", 10f));
                    foreach (string Style in Styles)
                        d.Edit(Style, false);
                    Assert.Equal(FontStyle.Regular, d.Object<TextObject>("PageHeaderSection1", "CustomerHeading").Font.Style);
                    Assert.Equal(FontStyle.Regular, d.Object<TextObject>("PageHeaderSection1", "CityHeading").Font.Style);

                    d.Select("Report Footer 1", "Box Items");
                    d.Edit("Line Style", "DashLine");
                    Assert.Equal(LineStyle.DashLine, d.Object<BoxObject>("ReportFooterSection1", "TotalBox").LineStyle);

                    // Only CustomerName gets every style while City keeps its own font, so the
                    // unticking below must work whatever style each field object starts with.
                    d.Object<FieldObject>("DetailSection1", "CustomerName").ApplyFont(new Font("DejaVu Sans", 10f, AllStyles));
                    d.Select("Detail Section 1", "Database Items");
                    foreach (string Style in Styles)
                        d.Edit(Style, false);
                    Assert.Equal(FontStyle.Regular, d.Object<FieldObject>("DetailSection1", "City").Font.Style);
                    Assert.Equal(FontStyle.Regular, d.Object<FieldObject>("DetailSection1", "CustomerName").Font.Style);

                    // Setting the whole font applies its face and styles to every field object and
                    // resets the style ticks to match: Italic and Under Line on, Bold off.
                    d.Edit("Font Settings", new Font("DejaVu Serif", 12f, FontStyle.Italic | FontStyle.Underline));
                    Assert.Equal("DejaVu Serif", d.Object<FieldObject>("DetailSection1", "City").Font.Name);
                    Assert.True(d.Object<FieldObject>("DetailSection1", "CustomerName").Font.Underline);
                    Assert.Equal(true, d.Item("Italic").Value);
                    Assert.Equal(true, d.Item("Under Line").Value);
                    Assert.Equal(false, d.Item("Bold").Value);
                }
            });
        }

        [Fact]
        public void J5_SaveCustomisedTheme()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer("Mine"))
                {
                    // Mine is a customised theme, so Save writes straight back to it and no dialog
                    // is queued.
                    d.ClickLink("Mine");
                    d.Select("Report Header 1", "Box Items");
                    d.Edit("Line Style", "BlankLine");
                    d.Select("Report Header 1", "Line Items");
                    d.Edit("Line Style", "BlankLine");
                    d.Select("Report Header 1");
                    d.Edit("Background Color", Red);
                    d.Click("miSave");
                    Assert.Equal("Themes - Mine", d.Form.Text);
                    // The background is stored as the Win32 number in decimal text.
                    Assert.Equal(Red.ToString(), StoredTheme(d, "Mine", "//ReportHeader[@Name='ReportHeader1']/@BackColor"));

                    // Switching away and back reloads Mine from the store, so all three edits must
                    // have been saved.
                    d.ClickLink("No Theme");
                    d.ClickLink("Mine");
                    Assert.Equal(Color.Red.ToArgb(), d.Section("ReportHeaderSection1").SectionFormat.BackgroundColor.ToArgb());
                    Assert.Equal(LineStyle.BlankLine, d.Object<BoxObject>("ReportHeaderSection1", "TitleBox").LineStyle);
                    Assert.Equal(LineStyle.BlankLine, d.Object<LineObject>("ReportHeaderSection1", "Line1").LineStyle);
                    d.AssertAnswered();
                }
            });
        }

        [Fact]
        public void J6_SaveThemeAsRefusesAnEmptyName()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    d.ClickLink("Ocean");
                    // Three answers are queued before one click: OK with an empty name, OK on the
                    // box titled Save Theme As that follows it, then OK with the name Sea on a
                    // fresh form.
                    d.Expect("Save Theme As", Designer.Press("OK", ""), typeof(frmThemeSaveAs));
                    d.Expect("Save Theme As", Designer.Press("OK"));
                    d.Expect("Save Theme As", Designer.Press("OK", "Sea"), typeof(frmThemeSaveAs));
                    d.Click("miSaveAs");
                    d.AssertAnswered();
                    Assert.Equal(new[] { "No Theme", "Autumn", "Ocean", "Sea" }, d.Links());
                    // The new theme is the fourth entry, at index 3, and is marked as customised.
                    Assert.True(clsModule.MyThemeCollection.Item(3).IsCustomized);
                    // Sea is saved from Ocean unchanged, so it stores Ocean's Win32 background
                    // number.
                    Assert.Equal("7949855", StoredTheme(d, "Sea", "//ReportHeader[@Name='ReportHeader1']/@BackColor"));
                }
            });
        }

        [Fact]
        public void J7_SwitchWithUnsavedChangesAsksToSave()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    d.ClickLink("Ocean");
                    d.Select("Report Header 1");
                    d.Edit("Background Color", Red);
                    // Answering No cancels the switch, so the title still names Ocean.
                    d.Expect("Save", Designer.Press("No"));
                    d.ClickLink("Autumn");
                    Assert.Equal("Themes - Ocean", d.Form.Text);

                    d.Edit("Background Color", Red);
                    d.Expect("Save", Designer.Press("Yes"));
                    // Yes on a built-in theme leads to Save As; the change goes into the new theme
                    // Sea, the switch to Autumn goes ahead, and the title loses its asterisk.
                    d.Expect("Save Theme As", Designer.Press("OK", "Sea"), typeof(frmThemeSaveAs));
                    d.ClickLink("Autumn");
                    d.AssertAnswered();
                    Assert.DoesNotContain("*", d.Form.Text);
                    Assert.Equal(Red.ToString(), StoredTheme(d, "Sea", "//ReportHeader[@Name='ReportHeader1']/@BackColor"));

                    // Edits under No Theme are saved through Save As.
                    d.ClickLink("No Theme");
                    d.Select("Report Header 1");
                    d.Edit("Background Color", Red);
                    d.Expect("Save", Designer.Press("Yes"));
                    d.Expect("Save Theme As", Designer.Press("OK", "Pond"), typeof(frmThemeSaveAs));
                    d.ClickLink("Autumn");
                    d.AssertAnswered();
                    Assert.DoesNotContain("*", d.Form.Text);
                    Assert.Equal(Red.ToString(), StoredTheme(d, "Pond", "//ReportHeader[@Name='ReportHeader1']/@BackColor"));
                }
            });
        }

        [Fact]
        public void J8_CloseWithUnsavedChangesAsks()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    // The temp path is read now, while the form is alive, so its file can be
                    // checked after exit.
                    string TempPath = d.Get<string>("TempPath");
                    d.Select("Report Header 1");
                    d.Edit("Background Color", Red);
                    // Cancel on the close prompt leaves the form open.
                    d.Expect("Theme not saved", Designer.Press("Cancel"));
                    d.Form.Close();
                    Designer.Pump();
                    Assert.False(d.Form.IsDisposed);

                    // A save that fails keeps the designer open with its changes.
                    d.StopServer();
                    d.Expect("Theme not saved", Designer.Press("Yes"));
                    d.Expect("Save Theme As", Designer.Press("OK", "Sea"), typeof(frmThemeSaveAs));
                    // The failed save shows an error box, and the form stays open with its
                    // asterisk.
                    d.Expect("Error on Form Closing", Designer.Press("OK"));
                    d.Form.Close();
                    Designer.Pump();
                    Assert.False(d.Form.IsDisposed);
                    Assert.EndsWith(" *", d.Form.Text);
                    // The server runs again so that the final exit can save.
                    d.StartServer();

                    // The private ObjectAdded flag is set through reflection, and with it set a
                    // second prompt, about the template, is expected after the theme prompt.
                    typeof(frmThemeDesigner).GetField("ObjectAdded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(d.Form, true);
                    d.Expect("Theme not saved", Designer.Press("No"));
                    d.Expect("Theme template not saved", Designer.Press("Yes"));
                    d.Click("miExit");
                    d.AssertAnswered();
                    Assert.True(d.Form.IsDisposed);
                    // Exit writes the template to the store, removes the temp file and releases
                    // the report.
                    Assert.True(File.Exists(Path.Combine(d.Store, "Templates", "tem_themetemplate_system.rpt")));
                    Assert.False(File.Exists(TempPath));
                    Assert.Null(d.Report);
                }
            });
        }

        [Fact]
        public void J9_SaveTemplateWritesTheReply()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer())
                {
                    // The reply file is the TempTempPath with .sav added; it is deleted first so
                    // that the check reads only what this click wrote.
                    string Reply = d.Get<string>("TempTempPath") + ".sav";
                    File.Delete(Reply);
                    d.Click("miSaveTemplate");
                    Assert.Contains("Saved", File.ReadAllText(Reply));
                    Assert.True(File.Exists(Path.Combine(d.Store, "Templates", "tem_themetemplate_system.rpt")));
                }
            });
        }

        [Fact]
        public void J10_ThemeTheServerCannotSupply()
        {
            Ui.Run(() =>
            {
                using (Designer d = new Designer("Gone"))
                {
                    // With Gone's saved file removed the theme cannot be supplied, and clicking it
                    // shows an error box; Ocean still applies afterwards.
                    File.Delete(Path.Combine(d.Store, "CustomizedThemes", "Gone.xml"));
                    d.Expect("Unable to Select Theme", Designer.Press("OK"));
                    d.ClickLink("Gone");
                    d.AssertAnswered();
                    d.ClickLink("Ocean");
                    Assert.Equal(Ocean, d.Section("ReportHeaderSection1").SectionFormat.BackgroundColor.ToArgb());
                }
            });
        }
    }
}
