/*
 * Downloads a Crystal Reports template, shows it in a viewer, and lets the user restyle its
 * sections and report objects, then store that styling on the server as a named XML theme. On load
 * it fetches the template and the list of themes through clsHelper request strings. It then fills
 * a task panel with theme links, a tree of sections and object kinds, and a property grid. A grid
 * edit changes every object of the chosen kind in a section and puts an asterisk in the title.
 * Saving walks the report back into XML; applying a theme reads that XML and writes colours, fonts
 * and line settings onto the report.
 */
namespace NorleNia.Themes
{
    using AxXtremePropertyGrid;
    using AxXtremeTaskPanel;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using CrystalDecisions.Windows.Forms;
    using NorleNia.CodeJock;
    using NorleNia.HelperClass;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;
    using XtremePropertyGrid;
    using XtremeTaskPanel;

    /// <summary>
    /// Keeps all of its working state in fields that the event handlers share: the live
    /// ReportDocument, the last section picked in the tree, and the theme now applied. No separate
    /// dirty flag exists for theme edits. An asterisk in the form title marks unsaved theme
    /// changes, and ObjectAdded marks an unsaved template.
    /// </summary>
    public class frmThemeDesigner : Form
    {
        /// <summary>
        /// The working copy of the template. Every tree, grid, theme and save method reads or
        /// changes this one document. ShowReport closes and disposes any earlier document before
        /// loading a new one, and FormClosed closes and disposes the last one.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument myReportDocument;
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private CrystalReportViewer crTemplateDesignerViewer;
        private AxTaskPanel wndTaskPanel;
        private ImageList imageList1;
        private TreeView panelRptObjectsTreeView;
        private ToolStrip toolStrip2;
        private ToolStripButton tsSave;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tiSaveAs;
        private ToolStripButton tiSaveTemplate;
        private ToolStripSeparator toolStripSeparator2;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem miFile;
        private ToolStripMenuItem miSave;
        private ToolStripMenuItem miSaveAs;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miSaveTemplate;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miExit;
        private ToolStripMenuItem miEdit;
        private ToolStripMenuItem miNewSection;
        private ToolStripMenuItem miAddReportObject;
        private ArrayList getthelistofSections;
        /// <summary>
        /// Set by GetPropertyDetails whenever a section node is chosen, and read by SetObjectTheme.
        /// It keeps pointing at the last section picked, even while an object-kind node below
        /// another section is selected.
        /// </summary>
        private Section _CurrentSelectedSection;
        /// <summary>
        /// FillForm creates these four setting holders afresh each time the form loads, before the
        /// report is fetched.
        /// </summary>
        private SectionPropertySettings SectionPropSetting;
        private BoxPropertySettings BoxPropSetting;
        private LinePropertySettings LinePropSetting;
        private TextPropertySettings TextPropSetting;
        /// <summary>
        /// A scratch font that the font update methods write to. Each assignment replaces the one
        /// before, and those methods do not read it back.
        /// </summary>
        private Font fnt;
        /// <summary>
        /// This document exists only while BuildXmlThemeFromReport runs. Every AddXml helper
        /// creates its attributes from this field, so those helpers must be called only during that
        /// build.
        /// </summary>
        private XmlDocument XmlTheme;
        /// <summary>
        /// Points at the third task panel group, the one that hosts the property grid. Both tree
        /// AfterSelect handlers rewrite its caption to name the current selection.
        /// </summary>
        private TaskPanelGroup _TPGItem;
        /// <summary>
        /// The global task panel settings object. The constructor sets its License and
        /// ResourceImages before any control exists.
        /// </summary>
        public TaskPanelGlobalSettings t_TaskPanel = new TaskPanelGlobalSettingsClass();
        public PropertyGridGlobalSettings p_PropertyGrid = new PropertyGridGlobalSettingsClass();
        /// <summary>
        /// Full path of the template file downloaded into the user's temp folder. ShowReport
        /// rebuilds this path on each call, and the loaded report reads from it.
        /// </summary>
        private string TempPath;
        /// <summary>
        /// Path of a second copy of the template in the temp folder. SaveTemplate passes this path
        /// with a .sav suffix, and FormClosed deletes both this copy and that .sav file.
        /// </summary>
        private string TempTempPath;
        /// <summary>
        /// A request builder shared by ShowReport and SaveTheme. Each of them assigns a new
        /// StringBuilder before it starts appending, so nothing carries over between requests.
        /// </summary>
        private StringBuilder CCIXmlIn;
        private string ReportPath;
        /// <summary>
        /// Holds whichever group BuilTaskPanel created last. It is reassigned for each of the three
        /// groups in turn.
        /// </summary>
        private TaskPanelGroup TPGroup;
        /// <summary>
        /// The theme link clicked last in group 0. Apply reads its Index, which is one-based, to
        /// find the matching ThemeCollection entry.
        /// </summary>
        private TaskPanelGroupItem TPGItemClicked;
        /// <summary>
        /// Caption of the theme link chosen last. It is passed into the unsaved-changes prompts.
        /// </summary>
        private string SelectedThemeName;
        /// <summary>
        /// The Theme now applied to the report. It is null after 'No Theme' is chosen. SaveTheme
        /// writes under its Name and caches the saved XML on it.
        /// </summary>
        private Theme SelectedTheme;
        /// <summary>
        /// Starts empty. SaveThemeAs sets it to the name of the theme it has just created.
        /// </summary>
        private string ThemeToSelect = "";
        private AxXtremePropertyGrid.AxPropertyGrid wndPropertyGrid;
        /// <summary>
        /// A scratch handle for the grid items that GetPropertyDetails creates one after another.
        /// It is reset to null when that method ends.
        /// </summary>
        private XtremePropertyGrid.PropertyGridItem FontItem;
        /// <summary>
        /// When true, CanCloseForm asks whether to save the template. SaveTemplate sets it back to
        /// false once its request call returns.
        /// </summary>
        private bool ObjectAdded;

        /// <summary>
        /// The license keys and resource images go onto the global settings objects before
        /// InitializeComponent creates the task panel and property grid controls. Both controls
        /// load images from the same resource file, whose path joins StylesPath with the theme dll
        /// name, and both use the same ini name.
        /// </summary>
        public frmThemeDesigner()
        {
            t_TaskPanel.License = HelperClass.clsHelper.TaskPanel();
            p_PropertyGrid.License = HelperClass.clsHelper.PropertyGrid();
            t_TaskPanel.ResourceImages.LoadFromFile(CodeJock.NORRELIXCodeJockThemescs.StylesPath() + CodeJock.NORRELIXCodeJockThemescs.CodeJockThemeDll, CodeJock.NORRELIXCodeJockThemescs.CodeJockIniDll);
            p_PropertyGrid.ResourceImages.LoadFromFile(CodeJock.NORRELIXCodeJockThemescs.StylesPath() + CodeJock.NORRELIXCodeJockThemescs.CodeJockThemeDll, CodeJock.NORRELIXCodeJockThemescs.CodeJockIniDll);
            InitializeComponent();
        }

        /// <summary>
        /// On Form Load, Initialize and Set the Report again.
        /// Build TaskPanel
        /// </summary>
        private void frmThemeDesigner_Load(object sender, System.EventArgs e)
        {
            try
            {
                // FillForm must run first, because it loads the report that BuilTaskPanel walks to
                // build the section tree. BuilTaskPanel also creates the theme group before the
                // theme list is queried. TranslateFormItems runs last, once every menu item
                // exists.
                getthelistofSections = new System.Collections.ArrayList();
                FillForm();
                BuilTaskPanel();
                BuildPropertyGrid();
                TranslateFormItems();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs whether or not the setup above threw, so the task panel and grid get their
                // visual theme even after a failed load.
                SetUIThemes();
            }
        }

        /// <summary>
        /// Called when the form is closing.
        /// if custom theme then prompt the user to save theme.
        /// if custom theme then prompt the user to save Template if Any chnages made
        /// </summary>
        private void frmThemeDesigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // CanCloseForm returns true when closing has to stop, so its result goes straight
                // into e.Cancel.
                e.Cancel = CanCloseForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NorleNia.HelperClass.clsHelper.getTranslation("Error on Form Closing", showMessageBox: false), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any error raised during the save prompts is shown and then keeps the form open.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Delete the temp files and release the report
        /// </summary>
        private void frmThemeDesigner_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // File.Delete does nothing for a file that is already gone, but each path must be
                // non-null. An exception at any step skips every later step, including closing the
                // report, and only shows a message.
                File.Delete(TempPath);
                File.Delete(TempTempPath);
                File.Delete(TempTempPath + ".sav");
                // The report is closed and disposed after the temp files are deleted. The fields
                // are then cleared.
                myReportDocument.Close();
                myReportDocument.Dispose();
                myReportDocument = null;
                XmlTheme = null;
                SelectedThemeName = null;
                SelectedTheme = null;
                TempPath = null;
                TempTempPath = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NorleNia.HelperClass.clsHelper.getTranslation("Error on Form Close", showMessageBox: false), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Check whether theme needs to be saved before closing or customized theme and template needs to saved
        /// </summary>
        private bool CanCloseForm()
        {
            try
            {
                // CanClose is never changed, so the method returns false unless a Cancel answer or
                // an abandoned Save As returns true earlier.
                bool CanClose = false;
                // An asterisk anywhere in the title counts as the unsaved-theme marker that
                // addAsterix adds on every grid edit. That includes an asterisk that is part of a
                // theme caption.
                if (Text.Contains("*"))
                {
                    // Yes saves the theme, No goes on without saving it, and Cancel keeps the form
                    // open.
                    DialogResult Response = MessageBox.Show(NorleNia.HelperClass.clsHelper.getError("420029", SelectedThemeName), NorleNia.HelperClass.clsHelper.getTranslation("Theme not saved", showMessageBox: false), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (Response == DialogResult.Cancel)
                        return true;
                    if (Response == DialogResult.Yes)
                    {
                        // tsSave is enabled only while a customized theme is applied, so that
                        // theme can be overwritten in place. A standard theme, or no theme, has to
                        // go through Save As under a new name.
                        if (tsSave.Enabled)
                        {
                            SaveTheme();
                        }
                        else
                        {
                            frmThemeSaveAs frm = new frmThemeSaveAs();
                            frm.ShowDialog(this);
                            // SaveAsContinue is read from clsModule after the dialog has closed.
                            // When it is false, the close is abandoned and the form stays open.
                            if (HelperClass.clsModule.SaveAsContinue)
                            {
                                SaveThemeAs();
                                removeAstrix();
                            }
                            else
                                return true;
                        }
                    }
                }

                // Yes saves the template before closing; No closes without saving it.
                if (ObjectAdded)
                {
                    DialogResult Response = MessageBox.Show(NorleNia.HelperClass.clsHelper.getError("420030"), NorleNia.HelperClass.clsHelper.getTranslation("Theme template not saved", showMessageBox: false), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    // Cancel here keeps the form open even if the first prompt has already saved
                    // the theme.
                    if (Response == DialogResult.Cancel)
                        return true;
                    if (Response == DialogResult.Yes)
                        SaveTemplate();
                }
                return CanClose;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends an Update request on COMSET that names the TM file tem_themetemplate_system. It
        /// passes the .sav path beside the working copy to callBOQueryFileOutNoCheck. ObjectAdded
        /// is cleared only when that call returns without throwing.
        /// </summary>
        private void SaveTemplate()
        {
            StringBuilder CCIxml = null;

            try
            {
                CCIxml = new StringBuilder();
                // This envelope matches the other requests in this form. FunctionInformation picks
                // the method and object. The credentials carry the operator code and company id
                // inside CDATA sections, so markup characters in them cannot break the XML.
                CCIxml.Append("<Report>");
                CCIxml.Append("<FunctionInformation>");
                CCIxml.Append("<FunctionMethod>Update</FunctionMethod>");
                CCIxml.Append("<FunctionObject>COMSET</FunctionObject>");
                CCIxml.Append("</FunctionInformation>");
                CCIxml.Append("<FunctionCredentials>");
                CCIxml.Append("<UserName><![CDATA[" + HelperClass.clsHelper.operatorCode + "]]></UserName>");
                CCIxml.Append("<Password/>");
                CCIxml.Append("<CompanyID><![CDATA[" + HelperClass.clsHelper.companyId + "]]></CompanyID>");
                CCIxml.Append("<CompanyPassword/>");
                CCIxml.Append("<LanguageCode/>");
                CCIxml.Append("<LogLevel/>");
                CCIxml.Append("<ServiceAccount/>");
                CCIxml.Append("<ExtendedData>");
                CCIxml.Append("<Logon><reporting>Y</reporting></Logon>");
                CCIxml.Append("</ExtendedData>");
                CCIxml.Append("</FunctionCredentials>");
                CCIxml.Append("<FunctionRequest><Printer/><Schema/>");
                CCIxml.Append("<RouteTo><Person>ADMIN</Person></RouteTo>");
                CCIxml.Append("<ReportName>Customer Query</ReportName>");
                CCIxml.Append("<ReportExtractType/>");
                CCIxml.Append("</FunctionRequest>");
                CCIxml.Append("<FunctionData>");
                // The parameters block names the file type and file name to store. FunctionXMLIn
                // is sent empty.
                CCIxml.Append("<FunctionParameterXmlIn><setupcomset><parameters><filetype>TM</filetype><filename>tem_themetemplate_system</filename></parameters></setupcomset></FunctionParameterXmlIn>");
                CCIxml.Append("<FunctionXMLIn></FunctionXMLIn></FunctionData></Report>");
                HelperClass.clsHelper.callBOQueryFileOutNoCheck(CCIxml.ToString(), TempTempPath + ".sav");
                ObjectAdded = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CCIxml = null;
            }
        }

        /// <summary>
        /// Initialize Classes Objects to be used later * Show Report *
        /// </summary>
        private void FillForm()
        {
            try
            {
                // New setting holders replace any left from an earlier load, and only then is the
                // report fetched.
                SectionPropSetting = new SectionPropertySettings();
                TextPropSetting = new TextPropertySettings();
                LinePropSetting = new LinePropertySettings();
                BoxPropSetting = new BoxPropertySettings();
                ShowReport();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Report from CCI and Build Report Template
        /// </summary>
        private void ShowReport()
        {
            try
            {
                // Both paths are built from the temp folder. For a temp folder <temp>\, the
                // download lands in <temp>\tem_themetemplate.rpt and the copy in
                // <temp>\tem_temp_design.rpt.
                TempPath = Path.GetTempPath();
                TempTempPath = TempPath;
                TempPath = TempPath + "tem_themetemplate.rpt";
                TempTempPath = TempTempPath + "tem_temp_design.rpt";
                CCIXmlIn = new StringBuilder();
                // A Query on COMGET for FileType TM and filename tem_themetemplate.
                // callBOQueryFileNoCheck writes the result to TempPath.
                CCIXmlIn.Append("<Report>");
                CCIXmlIn.Append("<FunctionInformation>");
                CCIXmlIn.Append("<FunctionMethod>Query</FunctionMethod>");
                CCIXmlIn.Append("<FunctionObject>COMGET</FunctionObject>");
                CCIXmlIn.Append("</FunctionInformation>");
                CCIXmlIn.Append("<FunctionCredentials>");
                CCIXmlIn.Append("<UserName><![CDATA[" + HelperClass.clsHelper.operatorCode + "]]></UserName>");
                CCIXmlIn.Append("<Password/>");
                CCIXmlIn.Append("<CompanyID><![CDATA[" + HelperClass.clsHelper.companyId + "]]></CompanyID>");
                CCIXmlIn.Append("<CompanyPassword/>");
                CCIXmlIn.Append("<LanguageCode/>");
                CCIXmlIn.Append("<LogLevel/>");
                CCIXmlIn.Append("<ServiceAccount/>");
                CCIXmlIn.Append("<ExtendedData>");
                CCIXmlIn.Append("<Logon><reporting>Y</reporting></Logon>");
                CCIXmlIn.Append("</ExtendedData>");
                CCIXmlIn.Append("</FunctionCredentials>");
                CCIXmlIn.Append("<FunctionRequest><Printer/><Schema/>");
                CCIXmlIn.Append("<RouteTo><Person>ADMIN</Person></RouteTo>");
                CCIXmlIn.Append("<ReportName>Customer Query</ReportName>");
                CCIXmlIn.Append("<ReportExtractType/>");
                CCIXmlIn.Append("</FunctionRequest>");
                CCIXmlIn.Append("<FunctionData>");
                CCIXmlIn.Append("<FunctionParameterXmlIn><D>try</D></FunctionParameterXmlIn>");
                CCIXmlIn.Append("<FunctionXMLIn><Query><Key><FileType>TM</FileType><filename>tem_themetemplate</filename></Key></Query></FunctionXMLIn></FunctionData></Report>");
                HelperClass.clsHelper.callBOQueryFileNoCheck(CCIXmlIn.ToString(), TempPath);
                ReportPath = TempPath;
                // Copies the downloaded file to TempTempPath. The true argument overwrites any
                // copy left from an earlier call.
                File.Copy(TempPath, TempTempPath, true);
                // Any earlier document is closed and disposed before the fresh file is loaded.
                // Because of this, choosing 'No Theme' drops every applied style and starts again
                // from the downloaded template.
                if (myReportDocument != null)
                {
                    myReportDocument.Close();
                    myReportDocument.Dispose();
                }
                myReportDocument = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // The viewer shows the report loaded from ReportPath, which equals TempPath here.
                // Tree, grid and theme code all work on this object from now on.
                myReportDocument.Load(ReportPath);
                crTemplateDesignerViewer.ReportSource = myReportDocument;
                crTemplateDesignerViewer.DisplayStatusBar = false;
                crTemplateDesignerViewer.BorderStyle = BorderStyle.None;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fill TaskPanel with Themes
        /// </summary>
        private void FillThemeCombo()
        {
            try
            {
                // Queries COMGET for FileType LT with no file name. The response is expected to
                // list theme files under Query/StandardThemes and Query/CustomizedThemes.
                StringBuilder CCIXMLString = new StringBuilder();
                CCIXMLString.Append("<Report>");
                CCIXMLString.Append("<FunctionInformation>");
                CCIXMLString.Append("<FunctionMethod>Query</FunctionMethod>");
                CCIXMLString.Append("<FunctionObject>COMGET</FunctionObject>");
                CCIXMLString.Append("</FunctionInformation>");
                CCIXMLString.Append("<FunctionCredentials>");
                CCIXMLString.Append("<UserName><![CDATA[" + HelperClass.clsHelper.operatorCode + "]]></UserName>");
                CCIXMLString.Append("<Password/>");
                CCIXMLString.Append("<CompanyID><![CDATA[" + HelperClass.clsHelper.companyId + "]]></CompanyID>");
                CCIXMLString.Append("<CompanyPassword/>");
                CCIXMLString.Append("<LanguageCode/>");
                CCIXMLString.Append("<LogLevel/>");
                CCIXMLString.Append("<ServiceAccount/>");
                CCIXMLString.Append("<ExtendedData>");
                CCIXMLString.Append("<Logon><reporting>Y</reporting></Logon>");
                CCIXMLString.Append("</ExtendedData>");
                CCIXMLString.Append("</FunctionCredentials>");
                CCIXMLString.Append("<FunctionRequest><Printer/><Schema/>");
                CCIXMLString.Append("<RouteTo><Person>ADMIN</Person></RouteTo>");
                CCIXMLString.Append("<ReportName>Customer Query</ReportName>");
                CCIXMLString.Append("<ReportExtractType/>");
                CCIXMLString.Append("</FunctionRequest>");
                CCIXMLString.Append("<FunctionData>");
                CCIXMLString.Append("<FunctionParameterXmlIn><D>try</D></FunctionParameterXmlIn>");
                CCIXMLString.Append("<FunctionXMLIn><Query><Key><FileType>LT</FileType></Key></Query>");
                CCIXMLString.Append("</FunctionXMLIn></FunctionData></Report>");
                // LoadXml throws if the response is not well-formed XML, in which case the link
                // list is left as it was.
                XmlDocument xmlThemelist = new XmlDocument();
                xmlThemelist.LoadXml(HelperClass.clsHelper.callBOQuery(CCIXMLString.ToString()));
                // Once the collection and links are rebuilt, the tree is rebuilt as well, with a
                // new root node selected.
                AddToCollection(ref xmlThemelist);
                FillTreeView();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Add Themes to the ThemeCollection for later use
        /// </summary>
        private void AddToCollection(ref XmlDocument xmlThemeList)
        {
            XmlNodeList StandardNode = null;
            XmlNodeList CustomizedNode = null;
            Theme objStandardTheme = null;
            Theme objCustomizedTheme = null;
            // Group 0 must already exist, which BuilTaskPanel ensures by adding it before
            // FillThemeCombo runs. The old links are cleared before the new list is read.
            TaskPanelGroup MyPanelGroup = wndTaskPanel.Groups.Find(0);
            TaskPanelGroupItems MyPanelItems = MyPanelGroup.Items;
            MyPanelItems.Clear();
            try
            {
                // A new ThemeCollection is created on every call. Each entry, including its cached
                // XmlThemeDoc, therefore starts over whenever the list is refreshed.
                HelperClass.clsModule.MyThemeCollection = new ThemeCollection();
                StandardNode = xmlThemeList.SelectNodes("//Query/StandardThemes/FileName");
                CustomizedNode = xmlThemeList.SelectNodes("//Query/CustomizedThemes/FileName");
                // Indexer numbers the link ids from 0. 'No Theme' takes id 0 and collection entry
                // 0, and each file after it takes the next id and entry. With two standard files
                // and one customized file, the ids run 0 to 3 and the collection holds four themes
                // in the same order.
                int Indexer = 0;
                objStandardTheme = new Theme();
                objStandardTheme.Name = "No Theme";
                objStandardTheme.IsCustomized = false;
                objStandardTheme.XmlThemeDoc = null;
                MyPanelItems.Add(Indexer, HelperClass.clsHelper.getTranslation("No Theme", showMessageBox: false), XTPTaskPanelItemType.xtpTaskItemTypeLink, null);
                HelperClass.clsModule.MyThemeCollection.Add(objStandardTheme);
                foreach (XmlNode sect in StandardNode)
                {
                    Indexer += 1;
                    objStandardTheme = new Theme();
                    string strName = sect.InnerXml.Trim();
                    // The last four characters are cut off, so 'Ocean.abc' becomes 'Ocean'. A name
                    // shorter than four characters makes Substring throw.
                    strName = strName.Substring(0, strName.Length - 4);
                    objStandardTheme.Name = strName;
                    objStandardTheme.IsCustomized = false;
                    objStandardTheme.XmlThemeDoc = null;
                    MyPanelItems.Add(Indexer, objStandardTheme.Name, XTPTaskPanelItemType.xtpTaskItemTypeLink, null);
                    HelperClass.clsModule.MyThemeCollection.Add(objStandardTheme);
                }
                // Customized themes follow all the standard ones, so their ids and collection
                // entries come last. Their IsCustomized flag is what later lets Apply enable plain
                // Save.
                foreach (XmlNode sect in CustomizedNode)
                {
                    Indexer += 1;
                    objCustomizedTheme = new Theme();
                    string strName = sect.InnerXml.Trim();
                    strName = strName.Substring(0, strName.Length - 4);
                    objCustomizedTheme.Name = strName;
                    objCustomizedTheme.IsCustomized = true;
                    objCustomizedTheme.XmlThemeDoc = null;
                    MyPanelItems.Add(Indexer, objCustomizedTheme.Name, XTPTaskPanelItemType.xtpTaskItemTypeLink, null);
                    HelperClass.clsModule.MyThemeCollection.Add(objCustomizedTheme);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                StandardNode = null;
                CustomizedNode = null;
                objStandardTheme = null;
                objCustomizedTheme = null;
                MyPanelGroup = null;
            }
        }

        /// <summary>
        /// Applies one grid edit to the report, then redraws the viewer. The tree's selected node
        /// decides the target. Level 1 is a section. Level 2 is an object-kind node: its Tag holds
        /// a ReportObjectKind and its parent's Name is the section name. An edit reaches every
        /// object of that kind in the section, not only the one whose values the grid shows.
        /// </summary>
        private void wndPropertyGrid_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {

            try
            {
                string MySectionName = string.Empty;
                // The title is marked before anything is applied, so even an edit that matches no
                // case counts as unsaved.
                addAsterix();
                switch (panelRptObjectsTreeView.SelectedNode.Level)
                {
                    case 1:
                        {
                            Section MySection = myReportDocument.ReportDefinition.Sections[panelRptObjectsTreeView.SelectedNode.Name];
                            // Captions must match the strings GetPropertyDetails uses when it adds
                            // items. A caption that is not listed here changes nothing on the
                            // report, but it still marks the title.
                            switch (e.item.Caption)
                            {
                                case "Background Color":
                                    // Colour values come out of the grid as Win32 integers: 255
                                    // gives red and 16711680 gives blue.
                                    MySection.SectionFormat.BackgroundColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(e.item.Value));
                                    break;

                            }
                            break;
                        }
                    case 2:
                        {
                            ReportObjectKind SelectedObjectType = (CrystalDecisions.Shared.ReportObjectKind)panelRptObjectsTreeView.SelectedNode.Tag;
                            MySectionName = panelRptObjectsTreeView.SelectedNode.Parent.Name;

                            switch (e.item.Caption)
                            {
                                case "Bold":
                                    // Boolean.Parse receives the checkbox value as text, 'True' or
                                    // 'False'. Any other text throws, and the exception is
                                    // rethrown.
                                    UpdateFontBoldDetils(MySectionName, SelectedObjectType, Boolean.Parse(e.item.Value.ToString()));
                                    break;
                                case "Italic":
                                    UpdateFontItalicDetils(MySectionName, SelectedObjectType, Boolean.Parse(e.item.Value.ToString()));
                                    break;
                                case "Strike Out":
                                    UpdateFontStrikeDetils(MySectionName, SelectedObjectType, Boolean.Parse(e.item.Value.ToString()));
                                    break;
                                case "Under Line":
                                    UpdateFontUnderlineDetils(MySectionName, SelectedObjectType, Boolean.Parse(e.item.Value.ToString()));
                                    break;
                                case "Line Color":
                                    UpdateLineColorDetails(MySectionName, SelectedObjectType, System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(e.item.Value)));
                                    break;
                                case "Line Style":
                                    // The raw value is passed on unchanged. UpdateLineStyleDetails
                                    // matches its text against the style names offered in the
                                    // combo.
                                    UpdateLineStyleDetails(MySectionName, SelectedObjectType, e.item.Value);
                                    break;

                                case "Line Thickness":
                                    // Int32.Parse takes the number as text. For example, '2' sets
                                    // thickness 2 on every box or line of this kind in the
                                    // section.
                                    UpdateLineThicknessDetails(MySectionName, SelectedObjectType, Int32.Parse(e.item.Value.ToString()));
                                    break;
                                case "Drop Shadow":
                                    UpdateDropShadowDetails(MySectionName, SelectedObjectType, Boolean.Parse(e.item.Value.ToString()));
                                    break;
                                case "Background Color":
                                    UpdateBackColor(MySectionName, SelectedObjectType, System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(e.item.Value)));
                                    break;
                                case "Fore Color":
                                    UpdateForeColor(MySectionName, SelectedObjectType, System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(e.item.Value)));
                                    break;

                                case "Font Settings":
                                    // One bit is OR-ed in for each attribute that is checked. Bold
                                    // and italic checked give Bold | Italic; with none checked the
                                    // style stays Regular.
                                    FontStyle FontStyleToUse = FontStyle.Regular;
                                    // This local shadows the fnt field, so the field is not
                                    // touched in this branch.
                                    Font fnt = null;
                                    if (e.item.Type == XtremePropertyGrid.PropertyItemType.xtpItemTypeFont)
                                    {
                                        XtremePropertyGrid.PropertyGridItemFont fontItem = e.item as XtremePropertyGrid.PropertyGridItemFont;
                                        if (fontItem.FontBold)
                                        {
                                            FontStyleToUse = FontStyle.Bold;
                                            // Each separate Bold, Under Line, Strike Out and
                                            // Italic item is set to match the font dialog. The two
                                            // ways of editing the style therefore show the same
                                            // state.
                                            UpDatePropertyGridItemValue("Bold", true);
                                        }
                                        else
                                        {
                                            UpDatePropertyGridItemValue("Bold", false);
                                        }
                                        if (fontItem.FontUnderline)
                                        {
                                            FontStyleToUse |= FontStyle.Underline;
                                            UpDatePropertyGridItemValue("Under Line", true);
                                        }
                                        else
                                        {
                                            UpDatePropertyGridItemValue("Under Line", false);
                                        }
                                        if (fontItem.FontStrikeOut)
                                        {
                                            FontStyleToUse |= FontStyle.Strikeout;
                                            UpDatePropertyGridItemValue("Strike Out", true);
                                        }
                                        else
                                        {
                                            UpDatePropertyGridItemValue("Strike Out", false);
                                        }
                                        if (fontItem.FontItalic)
                                        {
                                            FontStyleToUse |= FontStyle.Italic;
                                            UpDatePropertyGridItemValue("Italic", true);
                                        }
                                        else
                                        {
                                            UpDatePropertyGridItemValue("Italic", false);
                                        }
                                        // FontSize is converted to float. The face, size and
                                        // combined style build the one Font that every field or
                                        // text object of this kind receives.
                                        fnt = new Font(fontItem.FontFaceName, Convert.ToSingle(fontItem.FontSize), FontStyleToUse);
                                    }
                                    UpdateFontNameDetils(MySectionName, SelectedObjectType, fnt);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        }
                    default:
                        break;
                }
                // Runs after every edit, even one that matched no case, so the viewer is rebound
                // and repainted each time.
                RefreshAfterApplyingThemeonRPT();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds a grid item by its caption and sets a boolean value on it. The captions passed in
        /// are the font checkboxes that GetPropertyDetails adds for field and text objects.
        /// </summary>
        private void UpDatePropertyGridItemValue(string ItemCaption, bool NewValue)
        {
            try
            {
                XtremePropertyGrid.PropertyGridItem FontStyleItem = wndPropertyGrid.FindItem(ItemCaption);
                FontStyleItem.Value = NewValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets HasDropShadow on every BoxObject in the named section when the selected kind is
        /// BoxObject. For any other kind the loop still runs but changes nothing.
        /// </summary>
        private void UpdateDropShadowDetails(string SectionName, ReportObjectKind SelectedObjectType, bool DropShadow)
        {
            try
            {
                // The section is looked up by the name that the tree's section node keeps in its
                // Name.
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.BoxObject)
                    {
                        if (MySection.ReportObjects[i] is BoxObject)
                        {
                            BoxObject RptComBox = (BoxObject)MySection.ReportObjects[i];
                            RptComBox.Border.HasDropShadow = DropShadow;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Applies one thickness to all boxes or to all lines in the section, depending on the
        /// selected kind. Objects of other kinds are left alone.
        /// </summary>
        private void UpdateLineThicknessDetails(string SectionName, ReportObjectKind SelectedObjectType, int LineThickness)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.BoxObject)
                    {
                        if (MySection.ReportObjects[i] is BoxObject)
                        {
                            BoxObject RptComBox = (BoxObject)MySection.ReportObjects[i];
                            RptComBox.LineThickness = LineThickness;

                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.LineObject)
                    {
                        if (MySection.ReportObjects[i] is LineObject)
                        {
                            LineObject RptComLine = (LineObject)MySection.ReportObjects[i];
                            RptComLine.LineThickness = LineThickness;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Turns the combo's text into a LineStyle and applies it to every box or line of the
        /// selected kind in the section.
        /// </summary>
        private void UpdateLineStyleDetails(string SectionName, ReportObjectKind SelectedObjectType, object cRLineStyle)
        {
            try
            {
                // Text that matches no case keeps NoLine. An unknown value therefore hides lines
                // and sets boxes to NoLine.
                CrystalDecisions.Shared.LineStyle LineStyleNative=LineStyle.NoLine;
                switch (cRLineStyle.ToString())
                {
                    case "BlankLine":
                        LineStyleNative = LineStyle.BlankLine;
                        break;
                    case "DashLine":
                        LineStyleNative = LineStyle.DashLine;
                        break;
                    case "DotLine":
                        LineStyleNative = LineStyle.DotLine;
                        break;
                    case "DoubleLine":
                        LineStyleNative = LineStyle.DoubleLine;
                        break;
                    case "FirstInvalidLineStyle":
                        LineStyleNative = LineStyle.FirstInvalidLineStyle;
                        break;
                    case "NoLine":
                        LineStyleNative = LineStyle.NoLine;
                        break;
                    case "SingleLine":
                        LineStyleNative = LineStyle.SingleLine;
                        break;
                    default:
                        break;
                }

                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.BoxObject)
                    {
                        if (MySection.ReportObjects[i] is BoxObject)
                        {
                            BoxObject RptComBox = (BoxObject)MySection.ReportObjects[i];
                            RptComBox.LineStyle = LineStyleNative;
                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.LineObject)
                    {
                        if (MySection.ReportObjects[i] is LineObject)
                        {
                            LineObject RptComLine = (LineObject)MySection.ReportObjects[i];
                            // In this method a line is never given NoLine as its style; it is
                            // suppressed instead. Any other style first turns suppression off and
                            // then sets the style. AddXmlLineObject later writes 0 for such a
                            // suppressed line.
                            if (LineStyleNative == LineStyle.NoLine)
                            {
                                RptComLine.ObjectFormat.EnableSuppress = true;
                            }
                            else
                            {
                                RptComLine.ObjectFormat.EnableSuppress = false;
                                RptComLine.LineStyle = LineStyleNative;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Maps 0 to 6 onto the style names in alphabetical order, the same numbering as the Line
        /// Style combo constraints. Any other number returns NoLine.
        /// </summary>
        private CrystalDecisions.Shared.LineStyle GetLineStyle(int intLineStyle)
        {
            try
            {
                CrystalDecisions.Shared.LineStyle LineStyleNative = LineStyle.NoLine;
                switch (intLineStyle)
                {
                    case 0:
                        LineStyleNative = LineStyle.BlankLine;
                        break;
                    case 1:
                        LineStyleNative = LineStyle.DashLine;
                        break;
                    case 2:
                        LineStyleNative = LineStyle.DotLine;
                        break;
                    case 3:
                        LineStyleNative = LineStyle.DoubleLine;
                        break;
                    case 4:
                        LineStyleNative = LineStyle.FirstInvalidLineStyle;
                        break;
                    case 5:
                        LineStyleNative = LineStyle.NoLine;
                        break;
                    case 6:
                        LineStyleNative = LineStyle.SingleLine;
                        break;
                    default:
                        break;
                }
                return LineStyleNative;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Sets LineColor on all boxes or on all lines of the section, following the selected kind.
        /// </summary>
        private void UpdateLineColorDetails(string SectionName, ReportObjectKind SelectedObjectType, System.Drawing.Color LineColor)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.BoxObject)
                    {
                        if (MySection.ReportObjects[i] is BoxObject)
                        {
                            BoxObject RptComBox = (BoxObject)MySection.ReportObjects[i];
                            RptComBox.LineColor = LineColor;

                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.LineObject)
                    {
                        if (MySection.ReportObjects[i] is LineObject)
                        {
                            LineObject RptComLine = (LineObject)MySection.ReportObjects[i];
                            RptComLine.LineColor = LineColor;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Rebuilds each object's own font with only the Underline bit changed, so face, size and
        /// the other style bits are kept. For example, a Bold | Italic field gains underline as
        /// Bold | Italic | Underline. Clearing it with &amp; ~Underline gives back Bold | Italic.
        /// </summary>
        private void UpdateFontUnderlineDetils(string SectionName, ReportObjectKind SelectedObjectType, bool Underline)
        {

            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            if (Underline)
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style | FontStyle.Underline);
                            }
                            else
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style & ~FontStyle.Underline);
                            }
                            ComField.ApplyFont(fnt);

                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            // Text objects whose name starts with 'Fuzzy' are left untouched here,
                            // just as they are left out of the tree and out of saved themes.
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                if (Underline)
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style | FontStyle.Underline);
                                }
                                else
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style & ~FontStyle.Underline);
                                }
                                ComText.ApplyFont(fnt);
                            }

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Uses the same per-object rebuild as the underline method, changing only the Strikeout
        /// bit on fields or on non-Fuzzy text objects.
        /// </summary>
        private void UpdateFontStrikeDetils(string SectionName, ReportObjectKind SelectedObjectType, bool Striked)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            if (Striked)
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style | FontStyle.Strikeout);
                            }
                            else
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style & ~FontStyle.Strikeout);
                            }
                            ComField.ApplyFont(fnt);

                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                if (Striked)
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style | FontStyle.Strikeout);
                                }
                                else
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style & ~FontStyle.Strikeout);
                                }
                                ComText.ApplyFont(fnt);
                            }

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same per-object rebuild, changing only the Italic bit. Each object keeps its
        /// own face and size.
        /// </summary>
        private void UpdateFontItalicDetils(string SectionName, ReportObjectKind SelectedObjectType, bool Italicd)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            if (Italicd)
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style | FontStyle.Italic);
                            }
                            else
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style & ~FontStyle.Italic);
                            }
                            ComField.ApplyFont(fnt);
                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                if (Italicd)
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style | FontStyle.Italic);
                                }
                                else
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style & ~FontStyle.Italic);
                                }
                                ComText.ApplyFont(fnt);

                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same per-object rebuild, changing only the Bold bit. With Bolderd false, a Bold
        /// | Underline font becomes Underline.
        /// </summary>
        private void UpdateFontBoldDetils(string SectionName, ReportObjectKind SelectedObjectType, bool Bolderd)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            if (Bolderd)
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style | FontStyle.Bold);
                            }
                            else
                            {
                                fnt = new Font(ComField.Font, ComField.Font.Style & ~FontStyle.Bold);
                            }
                            ComField.ApplyFont(fnt);

                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                if (Bolderd)
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style | FontStyle.Bold);
                                }
                                else
                                {
                                    fnt = new Font(ComText.Font, ComText.Font.Style & ~FontStyle.Bold);
                                }
                                ComText.ApplyFont(fnt);
                            }

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Background means FillColor for boxes, but the border's BackgroundColor for fields and
        /// text objects. Text objects named 'Fuzzy...' are skipped.
        /// </summary>
        private void UpdateBackColor(string SectionName, ReportObjectKind SelectedObjectType, Color BackColor)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.BoxObject)
                    {
                        if (MySection.ReportObjects[i] is BoxObject)
                        {
                            BoxObject RptComBox = (BoxObject)MySection.ReportObjects[i];
                            RptComBox.FillColor = BackColor;
                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            ComField.Border.BackgroundColor = BackColor;
                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                ComText.Border.BackgroundColor = BackColor;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Sets Color, the text colour, on fields or on non-Fuzzy text objects. For boxes and lines
        /// nothing changes.
        /// </summary>
        private void UpdateForeColor(string SectionName, ReportObjectKind SelectedObjectType, Color ForeColor)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            ComField.Color = ForeColor;
                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                ComText.Color = ForeColor;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Gives every field, or every non-Fuzzy text object, of the kind the same complete font
        /// from the font dialog. Face, size and style are replaced in one step.
        /// </summary>
        private void UpdateFontNameDetils(string SectionName, ReportObjectKind SelectedObjectType, Font _FontObj)
        {
            try
            {
                Section MySection = myReportDocument.ReportDefinition.Sections[SectionName];
                int ItemCount = MySection.ReportObjects.Count;
                for (int i = 0; i < ItemCount; i++)
                {
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.FieldObject)
                    {
                        if (MySection.ReportObjects[i] is FieldObject)
                        {
                            FieldObject ComField = (FieldObject)MySection.ReportObjects[i];
                            ComField.ApplyFont(_FontObj);

                        }
                    }
                    if (SelectedObjectType == CrystalDecisions.Shared.ReportObjectKind.TextObject)
                    {
                        if (MySection.ReportObjects[i] is CrystalDecisions.CrystalReports.Engine.TextObject)
                        {
                            TextObject ComText = (TextObject)MySection.ReportObjects[i];
                            if (!ComText.Name.StartsWith("Fuzzy"))
                            {
                                fnt = new Font(ComText.Font, _FontObj.Style);
                                ComText.ApplyFont(_FontObj);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the grid event straight on to SetObjectTheme.
        /// </summary>
        private void SetupReportThemeForReportObjects(AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            try
            {
                SetObjectTheme(e);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Determine which component to change and apply selected color
        /// </summary>
        private void SetObjectTheme(AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            try
            {
                // Walks _CurrentSelectedSection, so a section must have been picked in the tree
                // beforehand. Each text object found leads to a background colour change.
                for (int i = 0; i < _CurrentSelectedSection.ReportObjects.Count; i++)
                {
                    if (_CurrentSelectedSection.ReportObjects[i] is TextObject)
                    {
                        try
                        {
                            TextObject myTextObject = (TextObject)_CurrentSelectedSection.ReportObjects[0];
                            myTextObject.Border.BackgroundColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(e.item.Value));
                        }
                        catch
                        {
                            TextObject myTextObject = (TextObject)_CurrentSelectedSection.ReportObjects[i];
                            myTextObject.Border.BackgroundColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(e.item.Value));
                        }

                    }
                }
                // The viewer is redrawn once, after the loop has finished.
                RefreshAfterApplyingThemeonRPT();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Refreshes the Report after theme is applied
        /// </summary>
        private void RefreshAfterApplyingThemeonRPT()
        {
            try
            {
                // Every edit path ends here. The same document is assigned to the viewer again and
                // the viewer is refreshed.
                crTemplateDesignerViewer.ReportSource = myReportDocument;
                crTemplateDesignerViewer.Refresh();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Apply the visual themes to the PropertyGrid and TaskPanel
        /// </summary>
        private void SetUIThemes()
        {
            // Both themes come from NORRELIXCodeJockThemescs. This runs from the finally block of
            // Load.
            wndPropertyGrid.VisualTheme = NorleNia.CodeJock.NORRELIXCodeJockThemescs.GetPropertyGridTheme;
            wndTaskPanel.VisualTheme = NorleNia.CodeJock.NORRELIXCodeJockThemescs.GetTaskPanelTheme;
        }

        /// <summary>
        /// Translate all form items on entry
        /// </summary>
        private void TranslateFormItems()
        {
            try
            {
                // The title is translated first. ThemeSelectionChanged later rebuilds it from a
                // translated 'Themes' plus the theme caption.
                this.Text = NorleNia.HelperClass.clsHelper.getTranslation(this.Text, showMessageBox: false);
                miFile.Text = NorleNia.HelperClass.clsHelper.getTranslation(miFile.Text, showMessageBox: true);
                miEdit.Text = NorleNia.HelperClass.clsHelper.getTranslation(miEdit.Text, showMessageBox: true);
                miExit.Text = NorleNia.HelperClass.clsHelper.getTranslation(miExit.Text, showMessageBox: true);
                miSave.Text = NorleNia.HelperClass.clsHelper.getTranslation(miSave.Text, showMessageBox: true);
                // Each toolbar button copies its translated text and tooltip from the matching
                // menu item, so both show the same wording.
                tsSave.Text = miSave.Text;
                tsSave.ToolTipText = miSave.Text;
                miSaveAs.Text = NorleNia.HelperClass.clsHelper.getTranslation(miSaveAs.Text, showMessageBox: true);
                tiSaveAs.Text = miSaveAs.Text;
                tiSaveAs.ToolTipText = miSaveAs.Text;
                miNewSection.Text = NorleNia.HelperClass.clsHelper.getTranslation(miNewSection.Text, showMessageBox: true);
                miAddReportObject.Text = NorleNia.HelperClass.clsHelper.getTranslation(miAddReportObject.Text, showMessageBox: true);
                miSaveTemplate.Text = NorleNia.HelperClass.clsHelper.getTranslation(miSaveTemplate.Text, showMessageBox: true);
                // The template button's tooltip is translated from the button's own Text, not from
                // the menu item.
                tiSaveTemplate.ToolTipText = NorleNia.HelperClass.clsHelper.getTranslation(tiSaveTemplate.Text, showMessageBox: false);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Setup PropertyGrind
        /// </summary>
        private void BuildPropertyGrid()
        {
            try
            {
                //Set Navigate items on propertygrid
                wndPropertyGrid.NavigateItems = true;
                wndPropertyGrid.NavigateCaptions = false;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Setup XTreme Task Panel
        /// </summary>
        private void BuilTaskPanel()
        {
            try
            {

                // Group 0 holds the theme links. It has to be added before FillThemeCombo, because
                // AddToCollection finds it with Groups.Find(0), and wndTaskPanel_ItemClick reacts
                // only to this group's Id.
                TPGroup = wndTaskPanel.Groups.Add(0, NorleNia.HelperClass.clsHelper.getTranslation("Available Themes", showMessageBox: false));
                FillThemeCombo();
                // Group 1 hosts the tree. The TreeView is placed in a Panel, and that panel's
                // native window handle is given to a control-type item.
                TPGroup = wndTaskPanel.Groups.Add(1, NorleNia.HelperClass.clsHelper.getTranslation("Theme Objects", showMessageBox: false));
                Panel pnltvwRptObjects = new Panel();
                pnltvwRptObjects.Height = 225;
                pnltvwRptObjects.AutoSize = true;
                pnltvwRptObjects.Dock = DockStyle.Fill;
                panelRptObjectsTreeView.Nodes.Add(NorleNia.HelperClass.clsHelper.getTranslation("Theme Items", showMessageBox: false));

                panelRptObjectsTreeView.Visible = true;
                panelRptObjectsTreeView.Dock = DockStyle.Fill;
                panelRptObjectsTreeView.BorderStyle = BorderStyle.None;
                pnltvwRptObjects.Visible = true;
                panelRptObjectsTreeView.ImageList = imageList1;
                panelRptObjectsTreeView.ImageIndex = 0;
                panelRptObjectsTreeView.SelectedImageIndex = 0;
                panelRptObjectsTreeView.Height = 400;
                // FillTreeView replaces all nodes with a root built from the current report.
                FillTreeView();
                pnltvwRptObjects.Controls.Add(panelRptObjectsTreeView);
                TaskPanelGroupItem item1 = TPGroup.Items.Add(0, "", XTPTaskPanelItemType.xtpTaskItemTypeControl, 0);
                // The handle is converted to Int32 for the item's Handle property. Reading Handle
                // creates the panel's window if it does not exist yet.
                item1.Handle = pnltvwRptObjects.Handle.ToInt32();

                // Group 2 hosts the property grid. It is also kept in _TPGItem, so its caption can
                // follow the tree selection.
                TPGroup = wndTaskPanel.Groups.Add(2, NorleNia.HelperClass.clsHelper.getTranslation("Report Header 1", showMessageBox: false));
                TPGroup.Tag = "rptSections";
                _TPGItem = TPGroup;
                TPGroup.Tooltip = "These tasks apply to your computer";
                TPGroup.Special = true;
                TPGroup.Expandable = true;

                Panel pnltvwPropertyGridControl = new Panel();
                pnltvwPropertyGridControl.AutoSize = true;
                pnltvwPropertyGridControl.Height = 350;
                pnltvwPropertyGridControl.Width = wndTaskPanel.Width;
                pnltvwPropertyGridControl.Controls.Add(wndPropertyGrid);
                wndPropertyGrid.Dock = DockStyle.Fill;
                wndPropertyGrid.Width = wndTaskPanel.Width;
                wndPropertyGrid.BorderStyle = XTPPropertyGridBorderStyle.xtpBorderNone;
                TaskPanelGroupItem item = TPGroup.Items.Add(1, "", XTPTaskPanelItemType.xtpTaskItemTypeControl, 0);
                item.Handle = pnltvwPropertyGridControl.Handle.ToInt32();
                pnltvwPropertyGridControl.Dock = DockStyle.Fill;
                wndPropertyGrid.Width = pnltvwPropertyGridControl.Width;
                wndPropertyGrid.Height = pnltvwPropertyGridControl.Height;
                // Together with wndTaskPanel_GroupExpanding, which cancels every expand or
                // collapse, this keeps the three groups as they were built.
                wndTaskPanel.Expandable = false;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fill Theme Report Tree View
        /// </summary>
        private void FillTreeView()
        {
            try
            {
                // The tree is always rebuilt from the current report, so no node survives a
                // reload.
                panelRptObjectsTreeView.Nodes.Clear();
                TreeNode RootNode = new TreeNode();
                // The root is level 0, sections are level 1 and object-kind nodes are level 2.
                // These are the levels that GetPropertyDetails and the grid handler switch on.
                RootNode.Name = "root";
                RootNode.Text = NorleNia.HelperClass.clsHelper.getTranslation("Theme Objects", showMessageBox: false);
                RootNode.Tag = "ThemeObjects";
                RootNode.ImageIndex = 0;
                RootNode.SelectedImageIndex = 0;
                RootNode.Expand();
                GetSectionsAndObjects(RootNode);
                panelRptObjectsTreeView.Nodes.Add(RootNode);
                panelRptObjectsTreeView.HideSelection = false;
                // Selecting the root can raise AfterSelect, which sends a level-0 node to
                // GetPropertyDetails and so disables the grid.
                panelRptObjectsTreeView.SelectedNode = panelRptObjectsTreeView.Nodes[0];
                panelRptObjectsTreeView.Visible = true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get All Sections and the Objects in the Sections
        /// </summary>
        /// <param name="RootTreeNode"></param>
        private void GetSectionsAndObjects(TreeNode RootTreeNode)
        {
            try
            {
                // Each section kind has its own counter, giving labels such as 'Page Header 1'.
                // Group headers count up; a group footer uses the current count and then counts
                // down. Sections GH, GH, D, GF, GF are labelled Group Header 1, Group Header 2,
                // Detail Section 1, Group Footer 2, Group Footer 1.
                int ReportHeaderCount = 0;
                int PageHeaderCount = 0;
                int DetailCount = 0;
                int GroupHeaderCount = 0;
                int PageFooterCount = 0;
                int ReportFooterCount = 0;

                // Sections are visited in the order the report definition lists them.
                // ShowThemeOnReport and BuildXmlThemeSections count the same way in the same
                // order, so their section names line up with these labels.
                foreach (Section _section in myReportDocument.ReportDefinition.Sections)
                {
                    TreeNode MySectionTreeNode = new TreeNode();
                    switch (_section.Kind)
                    {
                        case CrystalDecisions.Shared.AreaSectionKind.Detail:
                            GetReportObject(_section, "Detail Section " + (++DetailCount).ToString(), MySectionTreeNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.GroupFooter:
                            GetReportObject(_section, "Group Footer " + (GroupHeaderCount--).ToString(), MySectionTreeNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.GroupHeader:
                            GetReportObject(_section, "Group Header " + (++GroupHeaderCount).ToString(), MySectionTreeNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.PageFooter:
                            GetReportObject(_section, "Page Footer " + (++PageFooterCount).ToString(), MySectionTreeNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.PageHeader:
                            GetReportObject(_section, "Page Header " + (++PageHeaderCount).ToString(), MySectionTreeNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.ReportFooter:
                            GetReportObject(_section, "Report Footer " + (++ReportFooterCount).ToString(), MySectionTreeNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.ReportHeader:
                            GetReportObject(_section, "Report Header " + (++ReportHeaderCount).ToString(), MySectionTreeNode);
                            break;
                        default:
                            break;
                    }

                    // A node is added for every section. For a kind not listed above, the node
                    // stays without text, name or children.
                    RootTreeNode.Nodes.Add(MySectionTreeNode);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Labels a section node and adds one child for each object kind found in the section. A
        /// line named Line3 is skipped, and so is any text object whose name starts with 'Fuzzy'.
        /// </summary>
        private void GetReportObject(Section MySection, string SectionName, TreeNode SectionTreeNode)
        {
            try
            {
                // SkipItem true means the object is shown. It is set to false only for the
                // excluded line and text objects.
                bool SkipItem;
                string LeftTextDescription = "";
                // The kind and label carry over from one object to the next. An object that
                // matches none of the type checks is filed under the previous object's kind, or
                // under TextObject with an empty label if it comes first.
                CrystalDecisions.Shared.ReportObjectKind ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.TextObject;
                int ItemCount = MySection.ReportObjects.Count;
                SectionTreeNode.Text = SectionName;
                // Drops the spaces and appends 'Section'. 'Page Header 1' has length 13 and
                // becomes 'PageHeader1' of length 11, so Insert at 13 - 2 = 11 gives
                // 'PageHeader1Section'. Every label has exactly two spaces, so the insert always
                // lands at the end.
                SectionTreeNode.Tag = SectionName.Replace(" ", "").Insert(SectionName.Length - 2, "Section");
                // The node's Name is the report's own section name. The grid code uses it to look
                // the section up again.
                SectionTreeNode.Name = MySection.Name;
                SectionTreeNode.ImageIndex = 1;
                SectionTreeNode.SelectedImageIndex = 1;

                for (int ReportObjectCounter = 0; ReportObjectCounter < ItemCount; ReportObjectCounter++)
                {
                    SkipItem = true;
                    // These checks are separate ifs, not else-ifs. If an object passes more than
                    // one of them, the later check decides its kind.
                    if (MySection.ReportObjects[ReportObjectCounter] is BlobFieldObject)
                    {
                        LeftTextDescription = "Blob Field Objects";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.BlobFieldObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is BoxObject)
                    {
                        LeftTextDescription = "Box Items";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.BoxObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is CrossTabObject)
                    {
                        LeftTextDescription = "Cross Tab Objects";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.CrossTabObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is FieldObject)
                    {
                        LeftTextDescription = "Database Items";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.FieldObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is GraphicObject)
                    {
                        LeftTextDescription = "Graph Objects";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.GraphicObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is LineObject)
                    {
                        LineObject myLine = (LineObject)MySection.ReportObjects[ReportObjectCounter];
                        LeftTextDescription = "Line Items";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.LineObject;
                        if (myLine.Name == "Line3")
                            SkipItem = false;
                        myLine = null;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is MapObject)
                    {
                        LeftTextDescription = "Map Objects";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.MapObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is OlapGridObject)
                    {
                        LeftTextDescription = "Olap Grid Objects";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.OlapGridObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is SubreportObject)
                    {
                        LeftTextDescription = "SubReport Objects";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.SubreportObject;
                    }
                    if (MySection.ReportObjects[ReportObjectCounter] is TextObject)
                    {
                        CrystalDecisions.CrystalReports.Engine.TextObject myText = (CrystalDecisions.CrystalReports.Engine.TextObject)MySection.ReportObjects[ReportObjectCounter];
                        LeftTextDescription = "Text Items";
                        ReportObjectLevel = CrystalDecisions.Shared.ReportObjectKind.TextObject;
                        if (myText.Name.StartsWith("Fuzzy"))
                            SkipItem = false;
                        myText = null;
                    }
                    if (SkipItem)
                        AddTreeNode(SectionTreeNode, ReportObjectLevel, LeftTextDescription, ReportObjectCounter);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds at most one child per object kind to a section node, keyed by the kind's name. For
        /// objects [Text 0, Field 1, Text 2], a Text Items node with key 0 and a Database Items
        /// node with key 1 are added. Text 2 finds the existing node and adds nothing.
        /// </summary>
        private void AddTreeNode(TreeNode MyTreeNode, ReportObjectKind ObjectKind, string NodeText, int IndexOfItem)
        {
            TreeNode ObjectTreeNode = null;
            try
            {
                ObjectTreeNode = new TreeNode();
                // The string indexer returns null when no child has that Name, which is how an
                // existing kind node is detected.
                if (MyTreeNode.Nodes[ObjectKind.ToString()] == null)
                {
                    ObjectTreeNode.Text = NorleNia.HelperClass.clsHelper.getTranslation(NodeText, showMessageBox: false);
                    ObjectTreeNode.Name = ObjectKind.ToString();
                    // The Tag stores the ReportObjectKind that the grid handler and
                    // GetPropertyDetails later cast back.
                    ObjectTreeNode.Tag = ObjectKind;
                    ObjectTreeNode.ImageIndex = 2;
                    ObjectTreeNode.SelectedImageIndex = 2;
                    // StateImageKey is reused to hold the index of the first object of this kind
                    // as text. GetPropertyDetails parses it to show that object's current values.
                    ObjectTreeNode.StateImageKey = IndexOfItem.ToString();
                    MyTreeNode.Nodes.Add(ObjectTreeNode);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjectTreeNode = null;
            }
        }

        /// <summary>
        /// Apply theme chosen from taskpanel
        /// </summary>
        private void Apply()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The link Index is one-based, so Index 2, the first theme after 'No Theme', maps
                // to collection entry 1.
                Theme MyTheme = HelperClass.clsModule.MyThemeCollection.Item(TPGItemClicked.Index - 1);
                SelectedTheme = MyTheme;
                // Only a customized theme can be overwritten with Save. Save As stays enabled for
                // every theme, standard or customized.
                if (MyTheme.IsCustomized)
                {
                    miSave.Enabled = true;
                    tsSave.Enabled = true;
                    tiSaveAs.Enabled = true;
                    miSaveAs.Enabled = true;
                }
                else
                {
                    tsSave.Enabled = false;
                    miSave.Enabled = false;
                    tiSaveAs.Enabled = true;
                    miSaveAs.Enabled = true;
                }
                // ShowTheme receives the link Index itself and subtracts one again for its own
                // lookup.
                ShowTheme(ref MyTheme, TPGItemClicked.Index);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks COMGET for the RT file named after the theme and returns the raw response text
        /// without parsing it. ShowThemeOnReport searches that text with //Theme, so the Theme
        /// element may sit at any depth in the response.
        /// </summary>
        private string GetThemeFile(string ThemeName)
        {
            try
            {
                StringBuilder myszXMLin = new StringBuilder();
                myszXMLin.Append("<Report>");
                myszXMLin.Append("<FunctionInformation>");
                myszXMLin.Append("<FunctionMethod>Query</FunctionMethod>");
                myszXMLin.Append("<FunctionObject>COMGET</FunctionObject>");
                myszXMLin.Append("</FunctionInformation>");
                myszXMLin.Append("<FunctionCredentials>");
                myszXMLin.Append("<UserName><![CDATA[" + HelperClass.clsHelper.operatorCode + "]]></UserName>");
                myszXMLin.Append("<Password/>");
                myszXMLin.Append("<CompanyID><![CDATA[" + HelperClass.clsHelper.companyId + "]]></CompanyID>");
                myszXMLin.Append("<CompanyPassword/>");
                myszXMLin.Append("<LanguageCode/>");
                myszXMLin.Append("<LogLevel/>");
                myszXMLin.Append("<ServiceAccount/>");
                myszXMLin.Append("<ExtendedData>");
                myszXMLin.Append("<Logon><reporting>Y</reporting></Logon>");
                myszXMLin.Append("</ExtendedData>");
                myszXMLin.Append("</FunctionCredentials>");
                myszXMLin.Append("<FunctionRequest><Printer/><Schema/>");
                myszXMLin.Append("<RouteTo><Person>ADMIN</Person></RouteTo>");
                myszXMLin.Append("<ReportName>Customer Query</ReportName>");
                myszXMLin.Append("<ReportExtractType/>");
                myszXMLin.Append("</FunctionRequest>");
                myszXMLin.Append("<FunctionData>");
                myszXMLin.Append("<FunctionParameterXmlIn><D>try</D></FunctionParameterXmlIn>");
                myszXMLin.Append("<FunctionXMLIn><Query><Key><FileType>RT</FileType><FileName><![CDATA[" + ThemeName + "]]></FileName></Key></Query>");
                myszXMLin.Append("</FunctionXMLIn></FunctionData></Report>");
                return HelperClass.clsHelper.callBOQuery(myszXMLin.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Set the XML theme to the ShowThemeOnReport method
        /// </summary>
        /// <param name="MyTheme"></param>
        /// <param name="ItemIndex"></param>
        private void ShowTheme(ref Theme MyTheme, int ItemIndex)
        {
            try
            {
                // The theme XML is fetched once and cached on the collection entry. Later picks of
                // the same theme reuse it until the collection is rebuilt.
                if (HelperClass.clsModule.MyThemeCollection.Item(ItemIndex - 1).XmlThemeDoc == null)
                {
                    HelperClass.clsModule.MyThemeCollection.Item(ItemIndex - 1).XmlThemeDoc = GetThemeFile(MyTheme.Name);
                }
                // Reads MyTheme, which relies on it being the same object as the collection entry
                // just filled; Apply took it from that position.
                ShowThemeOnReport(MyTheme.XmlThemeDoc);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the sections in the XML themeFile and process each section which is then used to
        /// process each control in each section applying properties from the attributes
        /// of the xml theme file
        /// </summary>
        /// <param name="strXmlThemeFile"></param>
        private void ShowThemeOnReport(string strXmlThemeFile)
        {
            try
            {
                XmlDocument XmlThemeFile = new XmlDocument();
                // LoadXml throws on an empty or malformed response before any section has been
                // touched.
                XmlThemeFile.LoadXml(strXmlThemeFile);
                // These counters repeat the numbering used by GetSectionsAndObjects. They give
                // names such as PageHeader1 or GroupFooter2, which must match the Name attributes
                // that BuildXmlThemeSections wrote.
                int ReportHeaderCount = 0;
                int PageHeaderCount = 0;
                int DetailCount = 0;
                int GroupHeaderCount = 0;
                int PageFooterCount = 0;
                int ReportFooterCount = 0;

                foreach (Section _section in myReportDocument.ReportDefinition.Sections)
                {
                    switch (_section.Kind)
                    {
                        case CrystalDecisions.Shared.AreaSectionKind.Detail:
                            ShowThemeSections(_section, XmlThemeFile, "Detail", (++DetailCount).ToString());
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.GroupFooter:
                            ShowThemeSections(_section, XmlThemeFile, "GroupFooter", (GroupHeaderCount--).ToString());
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.GroupHeader:
                            ShowThemeSections(_section, XmlThemeFile, "GroupHeader", (++GroupHeaderCount).ToString());
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.PageFooter:
                            ShowThemeSections(_section, XmlThemeFile, "PageFooter", (++PageFooterCount).ToString());
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.PageHeader:
                            ShowThemeSections(_section, XmlThemeFile, "PageHeader", (++PageHeaderCount).ToString());
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.ReportFooter:
                            ShowThemeSections(_section, XmlThemeFile, "ReportFooter", (++ReportFooterCount).ToString());
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.ReportHeader:
                            ShowThemeSections(_section, XmlThemeFile, "ReportHeader", (++ReportHeaderCount).ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Show Theme on Sections
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="XmlThemeFile"></param>
        /// <param name="ItemName"></param>
        /// <param name="ItemNumber"></param>
        private void ShowThemeSections(Section _section, XmlDocument XmlThemeFile, string ItemName, string ItemNumber)
        {
            try
            {
                // For the first page header the query reads //Theme/PageHeader [@Name =
                // 'PageHeader1']. A section with no matching element is left as it is.
                if (XmlThemeFile.SelectSingleNode("//Theme/" + ItemName + " [@Name = '" + ItemName + ItemNumber + "']") != null)
                {
                    XmlNode SectionNode = XmlThemeFile.SelectSingleNode("//Theme/" + ItemName + " [@Name = '" + ItemName + ItemNumber + "']");
                    // Objects are themed before the section's own background is set.
                    ShowThemeObjects(_section, SectionNode);
                    if (SectionNode.Attributes.GetNamedItem("BackColor") != null)
                    {
                        // BackColor is optional on a section element. When it is present, it is
                        // read as a Win32 colour integer.
                        _section.SectionFormat.BackgroundColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(SectionNode.Attributes.GetNamedItem("BackColor").Value));
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Show Theme on item based on Attribute value of section
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="SectionNode"></param>
        private void ShowThemeObjects(Section _section, XmlNode SectionNode)
        {
            try
            {
                // Every object of a kind in the section gets the values of that kind's single
                // element. All the boxes in a section, for example, end up styled alike.
                for (int i = 0; i < _section.ReportObjects.Count; i++)
                {
                    if (_section.ReportObjects[i] is BoxObject)
                    {
                        BoxObject MyBoxObject = (BoxObject)_section.ReportObjects[i];
                        showThemeBox(MyBoxObject, SectionNode);
                    }
                    if (_section.ReportObjects[i] is FieldObject)
                    {
                        FieldObject MyFieldObject = (FieldObject)_section.ReportObjects[i];
                        showThemeField(MyFieldObject, SectionNode);
                    }
                    if (_section.ReportObjects[i] is LineObject)
                    {
                        LineObject MyLineObject = (LineObject)_section.ReportObjects[i];
                        showThemeLine(MyLineObject, SectionNode);
                    }
                    // Text objects named 'Fuzzy...' keep their styling, matching their absence
                    // from the tree and from saved themes.
                    if (_section.ReportObjects[i] is TextObject)
                    {
                        TextObject MyTextObject = (TextObject)_section.ReportObjects[i];
                        if (!MyTextObject.Name.StartsWith("Fuzzy"))
                        {
                            ShowThemeText(MyTextObject, SectionNode);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Show LineObject with selected theem applied
        /// </summary>
        /// <param name="_LineObject"></param>
        /// <param name="SectionNode"></param>
        private void showThemeLine(LineObject _LineObject, XmlNode SectionNode)
        {
            try
            {
                XmlNode LineNode = SectionNode.SelectSingleNode("LineObject");
                if (LineNode != null)
                {
                    // ForeColor, LineThickness and LineStyle must all be present. GetNamedItem
                    // returns null for a missing attribute, and reading its Value then throws.
                    _LineObject.LineColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(LineNode.Attributes.GetNamedItem("ForeColor").Value));
                    _LineObject.LineThickness = Int32.Parse(LineNode.Attributes.GetNamedItem("LineThickness").Value);
                    // 0 is the saved mark for a suppressed line, so it turns suppression on
                    // instead of setting a style.
                    if (Int32.Parse(LineNode.Attributes.GetNamedItem("LineStyle").Value) == 0)
                    {
                        _LineObject.ObjectFormat.EnableSuppress = true;
                    }
                    else
                    {
                        _LineObject.ObjectFormat.EnableSuppress = false;
                        // The stored numbers are CrystalDecisions LineStyle values, so a direct
                        // cast restores them: 1 single, 2 double, 3 dash, 4 dot,
                        // 5 blank, 6 first invalid.
                        _LineObject.LineStyle = (LineStyle)Int32.Parse(LineNode.Attributes.GetNamedItem("LineStyle").Value);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Show a Text Object
        /// </summary>
        /// <param name="_TextObject"></param>
        /// <param name="SectionNode"></param>
        private void ShowThemeText(TextObject _TextObject, XmlNode SectionNode)
        {
            try
            {
                XmlNode TextNode = SectionNode.SelectSingleNode("TextObject");
                if (TextNode != null)
                {
                    // Each style attribute is optional; when it is absent or 'False', its bit
                    // stays off. Bold='True' and Italic='True' give Bold | Italic.
                    FontStyle fs = FontStyle.Regular;
                    if (TextNode.Attributes.GetNamedItem("Underline") != null && Boolean.Parse(TextNode.Attributes.GetNamedItem("Underline").Value))
                        fs |= FontStyle.Underline;
                    if (TextNode.Attributes.GetNamedItem("StrikeThrough") != null && Boolean.Parse(TextNode.Attributes.GetNamedItem("StrikeThrough").Value))
                        fs |= FontStyle.Strikeout;
                    if (TextNode.Attributes.GetNamedItem("Italic") != null && Boolean.Parse(TextNode.Attributes.GetNamedItem("Italic").Value))
                        fs |= FontStyle.Italic;
                    if (TextNode.Attributes.GetNamedItem("Bold") != null && Boolean.Parse(TextNode.Attributes.GetNamedItem("Bold").Value))
                        fs |= FontStyle.Bold;

                    FontFamily myfntFam = null;
                    Font myfont = null;
                    // A font is built only when FontName exists, and FontSize must then exist too.
                    // Without FontName the object keeps its current font.
                    if (TextNode.Attributes.GetNamedItem("FontName") != null)
                    {
                        myfntFam = new FontFamily(TextNode.Attributes.GetNamedItem("FontName").Value);
                        myfont = new Font(myfntFam, Convert.ToSingle(TextNode.Attributes.GetNamedItem("FontSize").Value), fs);
                    }
                    if (myfont != null)
                        _TextObject.ApplyFont(myfont);

                    // BackColor is parsed as an unsigned number and cast to int for FromOle, while
                    // ForeColor goes through FromWin32. Both attributes are required whenever a
                    // TextObject element exists.
                    _TextObject.Border.BackgroundColor = System.Drawing.ColorTranslator.FromOle((int)UInt32.Parse(SectionNode.SelectSingleNode("TextObject").Attributes.GetNamedItem("BackColor").Value));
                    _TextObject.Color = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(SectionNode.SelectSingleNode("TextObject").Attributes.GetNamedItem("ForeColor").Value));
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void showThemeField(FieldObject _FieldObject, XmlNode FieldNode)
        {
            try
            {
                // The FieldNode parameter is actually the section element. Its FieldObject child
                // is looked up again for each attribute.
                FontStyle fs = FontStyle.Regular;
                if (FieldNode.SelectSingleNode("FieldObject") != null)
                {
                    if (FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("Underline") != null)
                        if (Boolean.Parse(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("Underline").Value))
                            fs |= FontStyle.Underline;
                    if (FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("StrikeThrough") != null)
                        if (Boolean.Parse(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("StrikeThrough").Value))
                            fs |= FontStyle.Strikeout;
                    if (FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("Italic") != null)
                        if (Boolean.Parse(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("Italic").Value))
                            fs |= FontStyle.Italic;
                    if (FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("Bold") != null)
                        if (Boolean.Parse(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("Bold").Value))
                            fs |= FontStyle.Bold;
                    // Unlike on text objects, ForeColor is optional here. BackColor below is still
                    // required.
                    if (FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("ForeColor") != null)
                    {
                        _FieldObject.Color = ColorTranslator.FromWin32(Convert.ToInt32(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("ForeColor").Value));

                    }
                    FontFamily myfntFam = null;
                    Font myfont = null;
                    if (FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("FontName") != null)
                    {
                        myfntFam = new FontFamily(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("FontName").Value);
                        myfont = new Font(myfntFam, Convert.ToSingle(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("FontSize").Value), fs);
                    }
                    if (myfont != null)
                        _FieldObject.ApplyFont(myfont);
                    // Uses the same unsigned parse and FromOle as text backgrounds. This accepts
                    // the non-negative numbers that ToWin32 produced when the theme was saved.
                    _FieldObject.Border.BackgroundColor = ColorTranslator.FromOle((int)UInt32.Parse(FieldNode.SelectSingleNode("FieldObject").Attributes.GetNamedItem("BackColor").Value));

                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private void showThemeBox(BoxObject _BoxObject, XmlNode SectionNode)
        {
            try
            {
                XmlNode BoxNode = SectionNode.SelectSingleNode("BoxObject");
                if (BoxNode != null)
                {
                    // All five attributes are required. LineStyle is cast straight to the enum
                    // with no suppression step, so for a box 0 is set as a style like any other
                    // number.
                    _BoxObject.LineColor = ColorTranslator.FromWin32(Convert.ToInt32(BoxNode.Attributes.GetNamedItem("ForeColor").Value));
                    _BoxObject.LineStyle = (LineStyle)Int32.Parse(BoxNode.Attributes.GetNamedItem("LineStyle").Value);
                    _BoxObject.LineThickness = Int32.Parse(BoxNode.Attributes.GetNamedItem("LineThickness").Value);
                    _BoxObject.FillColor = ColorTranslator.FromOle((int)UInt32.Parse(BoxNode.Attributes.GetNamedItem("BackColor").Value));
                    _BoxObject.Border.HasDropShadow = Boolean.Parse(BoxNode.Attributes.GetNamedItem("DropShadow").Value);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Add the Properties to the TaskPanel based on the node type that has been selected
        /// </summary>
        /// <param name="treeNode"></param>
        private void GetPropertyDetails(TreeNode treeNode)
        {
            try
            {
                Section myreportsection = null;
                if (treeNode == null)// Exit if the node is empty
                    return;
                // The level decides what the grid holds. Level 0 disables it, level 1 shows one
                // section, and level 2 shows the first object of the chosen kind, found through
                // the parent's Name and the StateImageKey index.
                switch (treeNode.Level)
                {
                    case 0:
                        wndPropertyGrid.Enabled = false;
                        break;
                    case 1:

                        // Categories are cleared first so that no item from the previous selection
                        // remains. This also keeps the later FindItem lookups by caption unique.
                        wndPropertyGrid.Categories.Clear();
                        wndPropertyGrid.Enabled = true;
                        myreportsection = myReportDocument.ReportDefinition.Sections[treeNode.Name];
                        // Remembered for SetObjectTheme, which works on the last section picked.
                        _CurrentSelectedSection = myreportsection;
                        XtremePropertyGrid.PropertyGridItem SectionSettingsCategory = wndPropertyGrid.AddCategory("Display");
                        XtremePropertyGrid.PropertyGridItem SectionNameItem = SectionSettingsCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Section Name", treeNode.Text);
                        SectionNameItem.ReadOnly = true;
                        SectionSettingsCategory.Expanded = true;
                        // The grid holds colours as Win32 COLORREF integers, as edits are read
                        // back with FromWin32.
                        XtremePropertyGrid.PropertyGridItem BackColorItem = SectionSettingsCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Background Color", System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor));
                        BackColorItem.ValueMetrics.Font.Bold = true;
                        switch (myreportsection.Kind)
                        {
                            case CrystalDecisions.Shared.AreaSectionKind.Detail:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.GroupFooter:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.GroupHeader:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.Header:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.PageFooter:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.PageHeader:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.ReportFooter:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case CrystalDecisions.Shared.AreaSectionKind.ReportHeader:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            case AreaSectionKind.Unknown:
                                BackColorItem.Value = System.Drawing.ColorTranslator.ToWin32(myreportsection.SectionFormat.BackgroundColor);
                                break;
                            default:
                                break;
                        }
                        BackColorItem.Id = 1;
                        BackColorItem.ValueMetrics.Font.Bold = true;
                        BackColorItem = null;
                        break;
                    case 2:
                        {
                            wndPropertyGrid.Enabled = true;
                            wndPropertyGrid.Categories.Clear();
                            // AddTreeNode set the Tag to a ReportObjectKind, so this cast holds
                            // only for level-2 nodes built there.
                            ReportObjectKind MyReportObjectKind = (CrystalDecisions.Shared.ReportObjectKind)treeNode.Tag;
                            // For kinds other than box, field, line and text, the grid is left
                            // enabled but empty.
                            switch (MyReportObjectKind)
                            {
                                case CrystalDecisions.Shared.ReportObjectKind.BoxObject:
                                    // The index in StateImageKey points at the section's first
                                    // box, and that box's current values seed the grid.
                                    BoxObject boxobjectAssociatedWithThisNode = (BoxObject)myReportDocument.ReportDefinition.Sections[treeNode.Parent.Name].ReportObjects[Int32.Parse(treeNode.StateImageKey)];
                                    XtremePropertyGrid.PropertyGridItem BoxPropertyCategory = wndPropertyGrid.AddCategory("Box Object Properties");
                                    XtremePropertyGrid.PropertyGridItem PropertyName = BoxPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Name", treeNode.Text);
                                    PropertyName.ReadOnly = true;
                                    BoxPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Background Color", System.Drawing.ColorTranslator.ToWin32(boxobjectAssociatedWithThisNode.FillColor));
                                    BoxPropertyCategory.Id = 1;
                                    BoxPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Line Color", System.Drawing.ColorTranslator.ToWin32(boxobjectAssociatedWithThisNode.LineColor));
                                    BoxPropertyCategory.Id = 1;
                                    // Line Style is a text item with a combo button. Its value is
                                    // the style name, which UpdateLineStyleDetails reads as text.
                                    BoxPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Line Style", boxobjectAssociatedWithThisNode.LineStyle.ToString());
                                    XtremePropertyGrid.PropertyGridItem BoxLineStyleItem = wndPropertyGrid.FindItem("Line Style");
                                    BoxLineStyleItem.Flags = XtremePropertyGrid.PropertyItemFlags.xtpFlagHasComboButton;
                                    // The numbers attached to the names run from 0 to 6, in the
                                    // same order that GetLineStyle uses.
                                    BoxLineStyleItem.Constraints.Add("BlankLine", 0);
                                    BoxLineStyleItem.Constraints.Add("DashLine", 1);
                                    BoxLineStyleItem.Constraints.Add("DotLine", 2);
                                    BoxLineStyleItem.Constraints.Add("DoubleLine", 3);
                                    BoxLineStyleItem.Constraints.Add("FirstInvalidLineStyle", 4);
                                    BoxLineStyleItem.Constraints.Add("NoLine", 5);
                                    BoxLineStyleItem.Constraints.Add("SingleLine", 6);
                                    BoxLineStyleItem.Expanded = true;

                                    BoxPropertyCategory.Expanded = true;
                                    // FontItem is reused as a scratch handle for each item as it
                                    // is added.
                                    FontItem = BoxPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeNumber, "Line Thickness", boxobjectAssociatedWithThisNode.LineThickness);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = BoxPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Drop Shadow", boxobjectAssociatedWithThisNode.Border.HasDropShadow);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    BoxPropertyCategory.Expanded = true;
                                    break;
                                case CrystalDecisions.Shared.ReportObjectKind.FieldObject:
                                    FieldObject fieldobjectAssociatedWithThisNode = (FieldObject)myReportDocument.ReportDefinition.Sections[treeNode.Parent.Name].ReportObjects[Int32.Parse(treeNode.StateImageKey)];
                                    XtremePropertyGrid.PropertyGridItem FieldPropertyCategory = wndPropertyGrid.AddCategory("Field Object Properties");
                                    XtremePropertyGrid.PropertyGridItem FieldPropertyName = FieldPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Name", treeNode.Text);
                                    FieldPropertyName.ReadOnly = true;
                                    FontItem = FieldPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Background Color", System.Drawing.ColorTranslator.ToWin32(fieldobjectAssociatedWithThisNode.Border.BackgroundColor));
                                    FieldPropertyCategory.Id = 1;
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = FieldPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Fore Color", System.Drawing.ColorTranslator.ToWin32(fieldobjectAssociatedWithThisNode.Color));
                                    FieldPropertyCategory.Id = 1;
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FieldPropertyCategory.Expanded = true;
                                    // Field objects get a Font category with the font dialog item
                                    // first, followed by four checkboxes seeded from the field's
                                    // current font.
                                    XtremePropertyGrid.PropertyGridItem FontStyleCategory = wndPropertyGrid.AddCategory("Font");
                                    FontItem = FontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeFont, "Font Settings", fieldobjectAssociatedWithThisNode.Font);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = FontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Bold", fieldobjectAssociatedWithThisNode.Font.Bold);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = FontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Italic", fieldobjectAssociatedWithThisNode.Font.Italic);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = FontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Strike Out", fieldobjectAssociatedWithThisNode.Font.Strikeout);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = FontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Under Line", fieldobjectAssociatedWithThisNode.Font.Underline);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontStyleCategory.Expanded = true;
                                    FieldPropertyCategory.Expanded = true;
                                    break;
                                case CrystalDecisions.Shared.ReportObjectKind.LineObject:
                                    {
                                        wndPropertyGrid.Categories.Clear();
                                        XtremePropertyGrid.PropertyGridItem LinePropertyCategory = wndPropertyGrid.AddCategory("Line Object Property");
                                        LineObject lineobjectAssociatedWithThisNode = (LineObject)myReportDocument.ReportDefinition.Sections[treeNode.Parent.Name].ReportObjects[Int32.Parse(treeNode.StateImageKey)];
                                        XtremePropertyGrid.PropertyGridItem LinePropertyName = LinePropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Name", treeNode.Text);
                                        LinePropertyName.ReadOnly = true;
                                        FontItem = LinePropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Line Color", System.Drawing.ColorTranslator.ToWin32(lineobjectAssociatedWithThisNode.LineColor));
                                        LinePropertyCategory.Id = 1;
                                        FontItem.ValueMetrics.Font.Bold = true;
                                        FontItem = LinePropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Line Style", lineobjectAssociatedWithThisNode.LineStyle.ToString());
                                        XtremePropertyGrid.PropertyGridItem LineStyleItem = wndPropertyGrid.FindItem("Line Style");
                                        FontItem.ValueMetrics.Font.Bold = true;
                                        LineStyleItem.Flags = XtremePropertyGrid.PropertyItemFlags.xtpFlagHasComboButton;
                                        LineStyleItem.Constraints.Add("BlankLine", 0);
                                        LineStyleItem.Constraints.Add("DashLine", 1);
                                        LineStyleItem.Constraints.Add("DotLine", 2);
                                        LineStyleItem.Constraints.Add("DoubleLine", 3);
                                        LineStyleItem.Constraints.Add("FirstInvalidLineStyle", 4);
                                        LineStyleItem.Constraints.Add("NoLine", 5);
                                        LineStyleItem.Constraints.Add("SingleLine", 6);
                                        LineStyleItem.Expanded = true;
                                        LineStyleItem.ValueMetrics.Font.Bold = true;
                                        FontItem = LinePropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeNumber, "Line Thickness", lineobjectAssociatedWithThisNode.LineThickness);
                                        LinePropertyCategory.Expanded = true;
                                        FontItem.ValueMetrics.Font.Bold = true;
                                        break;
                                    }
                                // Text nodes exist only for non-Fuzzy text, so the StateImageKey
                                // index points at a text object that the theme code also handles.
                                case CrystalDecisions.Shared.ReportObjectKind.TextObject:
                                    TextObject textobjectAssociatedWithThisNode = (TextObject)myReportDocument.ReportDefinition.Sections[treeNode.Parent.Name].ReportObjects[Int32.Parse(treeNode.StateImageKey)];
                                    XtremePropertyGrid.PropertyGridItem TextPropertyCategory = wndPropertyGrid.AddCategory("TextObject Properties");
                                    XtremePropertyGrid.PropertyGridItem TextPropertyName = TextPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, "Name", treeNode.Text);
                                    TextPropertyName.ReadOnly = true;
                                    FontItem = TextPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Fore Color", System.Drawing.ColorTranslator.ToWin32(textobjectAssociatedWithThisNode.Color));
                                    TextPropertyCategory.Id = 1;
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = TextPropertyCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeColor, "Background Color", System.Drawing.ColorTranslator.ToWin32(textobjectAssociatedWithThisNode.Border.BackgroundColor));
                                    TextPropertyCategory.Id = 1;
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    XtremePropertyGrid.PropertyGridItem TextFontStyleCategory = wndPropertyGrid.AddCategory("Font");
                                    TextFontStyleCategory.ValueMetrics.Font.Bold = true;
                                    FontItem = TextFontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Bold", textobjectAssociatedWithThisNode.Font.Bold);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = TextFontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Italic", textobjectAssociatedWithThisNode.Font.Italic);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = TextFontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Strike Out", textobjectAssociatedWithThisNode.Font.Strikeout);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    FontItem = TextFontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeCheckBox, "Under Line", textobjectAssociatedWithThisNode.Font.Underline);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    // Here the Font Settings item comes after the checkboxes, the
                                    // reverse of the field case. The edit handler goes by caption,
                                    // not by order.
                                    FontItem = TextFontStyleCategory.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeFont, "Font Settings", textobjectAssociatedWithThisNode.Font);
                                    FontItem.ValueMetrics.Font.Bold = true;
                                    TextFontStyleCategory.Expanded = true;
                                    TextPropertyCategory.Expanded = true;


                                    break;
                            }
                            break;
                        }

                }

                FontItem = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private void AddNewSection()
        {
        }

        private void UpdatePropertyGrid()
        {
        }

        private Section CreateSection(string SectionType, string SectionString)
        {
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Save Theme
        /// Copy the new rpt with the new design to a string
        /// </summary>
        private void SaveTheme()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The XML is built from the current report before the request is assembled, so the
                // request carries what the viewer now shows.
                string strNewReportString = BuildXmlThemeFromReport();
                CCIXmlIn = new StringBuilder();
                CCIXmlIn.Append("<Report>");
                CCIXmlIn.Append("<FunctionInformation>");
                CCIXmlIn.Append("<FunctionMethod>Update</FunctionMethod>");
                CCIXmlIn.Append("<FunctionObject>COMSET</FunctionObject>");
                CCIXmlIn.Append("</FunctionInformation>");
                CCIXmlIn.Append("<FunctionCredentials>");
                CCIXmlIn.Append("<UserName><![CDATA[" + HelperClass.clsHelper.operatorCode + "]]></UserName>");
                CCIXmlIn.Append("<Password/>");
                CCIXmlIn.Append("<CompanyID><![CDATA[" + HelperClass.clsHelper.companyId + "]]></CompanyID>");
                CCIXmlIn.Append("<CompanyPassword/>");
                CCIXmlIn.Append("<LanguageCode/>");
                CCIXmlIn.Append("<LogLevel/>");
                CCIXmlIn.Append("<ServiceAccount/>");
                CCIXmlIn.Append("<ExtendedData>");
                CCIXmlIn.Append("<Logon><reporting>Y</reporting></Logon>");
                CCIXmlIn.Append("</ExtendedData>");
                CCIXmlIn.Append("</FunctionCredentials>");
                CCIXmlIn.Append("<FunctionRequest><Printer/><Schema/>");
                CCIXmlIn.Append("<RouteTo><Person>ADMIN</Person></RouteTo>");
                CCIXmlIn.Append("<ReportName>Customer Query</ReportName>");
                CCIXmlIn.Append("<ReportExtractType/>");
                CCIXmlIn.Append("</FunctionRequest>");
                CCIXmlIn.Append("<FunctionData>");
                // An Update on COMSET with file type RT and the theme name as the file name.
                // ValidateOnly is sent as N.
                CCIXmlIn.Append("<FunctionParameterXmlIn><SetupComset><Parameters><filetype>RT</filetype>");
                CCIXmlIn.Append("<filename><![CDATA[" + SelectedTheme.Name + "]]></filename>");
                CCIXmlIn.Append("<ValidateOnly>N</ValidateOnly></Parameters></SetupComset></FunctionParameterXmlIn>");
                CCIXmlIn.Append("<FunctionXMLIn>");
                // The theme XML goes into FunctionXMLIn as markup, not inside CDATA, so it becomes
                // part of the request document itself.
                CCIXmlIn.Append(strNewReportString);
                CCIXmlIn.Append("</FunctionXMLIn></FunctionData></Report>");
                HelperClass.clsHelper.callBOQuery(CCIXmlIn.ToString());
                removeAstrix();
                Cursor = Cursors.Default;
                // Caching the saved XML on the Theme lets ShowTheme apply it again without a
                // fetch, for as long as this object is the collection entry.
                SelectedTheme.XmlThemeDoc = strNewReportString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void SaveThemeAs()
        {
            Theme MyTheme = null;
            try
            {
                // A new customized Theme is named from clsModule.SaveThemeAsName. It is added and
                // made current, so SaveTheme writes under the new name.
                MyTheme = new Theme();
                MyTheme.Name = HelperClass.clsModule.SaveThemeAsName;
                MyTheme.IsCustomized = true;
                HelperClass.clsModule.MyThemeCollection.Add(MyTheme);
                SelectedTheme = MyTheme;
                SaveTheme();
                ThemeToSelect = MyTheme.Name;
                // FillThemeCombo queries the list again and rebuilds the links, the collection and
                // the tree, so the list reflects the server after the save.
                FillThemeCombo();
                // The stored name is cleared only after the save and the refresh have both
                // succeeded.
                HelperClass.clsModule.SaveThemeAsName = "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                MyTheme = null;
            }
        }

        /// <summary>
        /// Use the GetSectionControlTheme to build the XmlTheme string based on what we have selected.
        /// </summary>
        private string BuildXmlThemeFromReport()
        {
            try
            {
                // The field must hold this document while the sections are built, because every
                // AddXml helper creates attributes from it. The finally block sets it back to
                // null.
                XmlTheme = new XmlDocument();
                XmlTheme.LoadXml("<Theme></Theme>");
                BuildXmlThemeSections(XmlTheme);
                // Returns text such as <Theme><ReportHeader Name="ReportHeader1"
                // BackColor="16777215">...</ReportHeader></Theme>, where 16777215 is white.
                return XmlTheme.OuterXml;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                XmlTheme = null;
            }
        }

        /// <summary>
        /// Build the Theme based on the report object added
        /// For each section add theme details
        /// </summary>
        private void BuildXmlThemeSections(XmlDocument XmlTheme)
        {
            try
            {
                int ReportHeaderCount = 0;
                int PageHeaderCount = 0;
                int DetailCount = 0;
                int GroupHeaderCount = 0;
                int PageFooterCount = 0;
                int ReportFooterCount = 0;
                XmlNode xmlItemNode;
                // Each area section kind becomes an element of that name with a numbered Name
                // attribute and its BackColor, followed by at most one child per object kind.
                // Section kinds not listed are not written.
                foreach (Section _section in myReportDocument.ReportDefinition.Sections)
                {
                    switch (_section.Kind)
                    {
                        case CrystalDecisions.Shared.AreaSectionKind.Detail:
                            DetailCount++;
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "Detail", null);
                            AddXmlName("Detail" + DetailCount.ToString(), xmlItemNode);
                            // ToWin32 gives the colour as an int, such as 255 for red, which is
                            // stored as text.
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.GroupFooter:
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "GroupFooter", null);
                            // The footer is named with the current group count before the count is
                            // decremented, matching GetSectionsAndObjects and ShowThemeOnReport.
                            AddXmlName("GroupFooter" + GroupHeaderCount.ToString(), xmlItemNode);
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            GroupHeaderCount--;
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.GroupHeader:
                            GroupHeaderCount++;
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "GroupHeader", null);
                            AddXmlName("GroupHeader" + GroupHeaderCount.ToString(), xmlItemNode);
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.PageFooter:
                            PageFooterCount++;
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "PageFooter", null);
                            AddXmlName("PageFooter" + PageFooterCount.ToString(), xmlItemNode);
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.PageHeader:
                            PageHeaderCount++;
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "PageHeader", null);
                            AddXmlName("PageHeader" + PageHeaderCount.ToString(), xmlItemNode);
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.ReportFooter:
                            ReportFooterCount++;
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "ReportFooter", null);
                            AddXmlName("ReportFooter" + ReportFooterCount.ToString(), xmlItemNode);
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            break;
                        case CrystalDecisions.Shared.AreaSectionKind.ReportHeader:
                            ReportHeaderCount++;
                            xmlItemNode = XmlTheme.CreateNode(XmlNodeType.Element, "ReportHeader", null);
                            AddXmlName("ReportHeader" + ReportHeaderCount.ToString(), xmlItemNode);
                            AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(_section.SectionFormat.BackgroundColor).ToString(), xmlItemNode);
                            AddControlsInSection(_section, xmlItemNode);
                            XmlTheme.DocumentElement.AppendChild(xmlItemNode);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Appends a Name attribute. The attribute is created from the XmlTheme field, so this
        /// works only during BuildXmlThemeFromReport.
        /// </summary>
        private void AddXmlName(string Name, XmlNode NodeToAddTo)
        {
            try
            {
                XmlAttribute NameAttribute = XmlTheme.CreateAttribute("Name");
                NameAttribute.Value = Name;
                NodeToAddTo.Attributes.Append(NameAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores the colour integer, as text, in a BackColor attribute on a section or object
        /// element.
        /// </summary>
        private void AddXmlBackColor(string BackColor, XmlNode NodeToAddTo)
        {
            try
            {
                XmlAttribute BackColorAttribute = XmlTheme.CreateAttribute("BackColor");
                BackColorAttribute.Value = BackColor;
                NodeToAddTo.Attributes.Append(BackColorAttribute);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores the box's drop shadow as 'True' or 'False', the text that Boolean.Parse reads
        /// back in showThemeBox.
        /// </summary>
        private void AddXmlDropShadow(string DropShadow, XmlNode BoxObject)
        {
            try
            {
                XmlAttribute DropshadowAttribute = XmlTheme.CreateAttribute("DropShadow");
                DropshadowAttribute.Value = DropShadow;
                BoxObject.Attributes.Append(DropshadowAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ForeColor holds the line colour for lines and boxes, and the text colour for fields and
        /// text objects.
        /// </summary>
        private void AddXmlForeColor(string ForeColor, XmlNode NodeToAddTo)
        {
            try
            {
                XmlAttribute ForeColorAttribute = XmlTheme.CreateAttribute("ForeColor");
                ForeColorAttribute.Value = ForeColor;
                NodeToAddTo.Attributes.Append(ForeColorAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The thickness is saved as integer text and read back with Int32.Parse.
        /// </summary>
        private void AddXmlLineThickness(string LineThickness, XmlNode LineObject)
        {
            try
            {
                XmlAttribute LineThicknessAttribute = XmlTheme.CreateAttribute("LineThickness");
                LineThicknessAttribute.Value = LineThickness;
                LineObject.Attributes.Append(LineThicknessAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Stores the numeric style code chosen by the line and box writers.
        /// </summary>
        private void AddXmlLineStyle(string LineType, XmlNode LineObject)
        {
            try
            {
                XmlAttribute LineTypeAttribute = XmlTheme.CreateAttribute("LineStyle");
                LineTypeAttribute.Value = LineType;
                LineObject.Attributes.Append(LineTypeAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private XmlNode AddXmlLineObject(LineObject MyLineObject, XmlNode SectionNode)
        {
            try
            {
                // Only the first line of a section that gets here is recorded. Once a LineObject
                // child exists, null is returned and the caller appends nothing.
                if (SectionNode.SelectSingleNode("LineObject") != null)
                    return null;
                XmlNode LineNode = XmlTheme.CreateNode(XmlNodeType.Element, "LineObject", null);
                AddXmlName("LineObject", LineNode);
                AddXmlForeColor(System.Drawing.ColorTranslator.ToWin32(MyLineObject.LineColor).ToString(), LineNode);
                AddXmlLineThickness(MyLineObject.LineThickness.ToString(), LineNode);
                // A suppressed line is saved as 0 whatever its style. showThemeLine turns that
                // value back into suppression.
                if (MyLineObject.ObjectFormat.EnableSuppress)
                {
                    AddXmlLineStyle("0", LineNode);
                }
                else
                {
                    switch (MyLineObject.LineStyle)
                    {
                        case CrystalDecisions.Shared.LineStyle.BlankLine:
                            AddXmlLineStyle("5", LineNode);
                            break;
                        case CrystalDecisions.Shared.LineStyle.FirstInvalidLineStyle:
                            AddXmlLineStyle("6", LineNode);
                            break;
                        case CrystalDecisions.Shared.LineStyle.DashLine:
                            AddXmlLineStyle("3", LineNode);
                            break;
                        case CrystalDecisions.Shared.LineStyle.DotLine:
                            AddXmlLineStyle("4", LineNode);
                            break;
                        case CrystalDecisions.Shared.LineStyle.DoubleLine:
                            AddXmlLineStyle("2", LineNode);
                            break;
                        case CrystalDecisions.Shared.LineStyle.NoLine:
                            AddXmlLineStyle("0", LineNode);
                            break;
                        case CrystalDecisions.Shared.LineStyle.SingleLine:
                            AddXmlLineStyle("1", LineNode);
                            break;
                        default:
                            break;
                    }
                }
                return LineNode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private XmlNode AddXmlTextObject(TextObject MyTextObject, XmlNode SectionNode)
        {
            try
            {
                // As with lines, only the first text object's settings are kept for each section.
                if (SectionNode.SelectSingleNode("TextObject") != null)
                    return null;
                XmlNode TextNode = XmlTheme.CreateNode(XmlNodeType.Element, "TextObject", null);
                AddXmlName("TextObject", TextNode);
                AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(MyTextObject.Border.BackgroundColor).ToString(), TextNode);
                AddXmlForeColor(System.Drawing.ColorTranslator.ToWin32(MyTextObject.Color).ToString(), TextNode);
                // Booleans are written with ToString, giving 'True' or 'False', which
                // Boolean.Parse accepts when the theme is loaded.
                AddXmlBold(MyTextObject.Font.Bold.ToString(), TextNode);
                AddXmlFontName(MyTextObject.Font.Name, TextNode);
                // The size is written with the current culture's ToString and read back with
                // Convert.ToSingle, which also uses the current culture.
                AddXmlFontSize(MyTextObject.Font.Size.ToString(), TextNode);
                AddXmlItalic(MyTextObject.Font.Italic.ToString(), TextNode);
                AddXmlStrikeThrough(MyTextObject.Font.Strikeout.ToString(), TextNode);
                AddXmlUnderline(MyTextObject.Font.Underline.ToString(), TextNode);
                return TextNode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The attribute name Underline matches what ShowThemeText and showThemeField read.
        /// </summary>
        private void AddXmlUnderline(string Underline, XmlNode TextObject)
        {
            try
            {
                XmlAttribute UnderlineAttribute = XmlTheme.CreateAttribute("Underline");
                UnderlineAttribute.Value = Underline;
                TextObject.Attributes.Append(UnderlineAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saved as StrikeThrough, the name the loaders look for, although the grid caption is
        /// 'Strike Out'.
        /// </summary>
        private void AddXmlStrikeThrough(string Strike, XmlNode TextObject)
        {
            try
            {
                XmlAttribute StrikeAttribute = XmlTheme.CreateAttribute("StrikeThrough");
                StrikeAttribute.Value = Strike;
                TextObject.Attributes.Append(StrikeAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saved as Italic, to match the loaders' Italic lookup.
        /// </summary>
        private void AddXmlItalic(string Italiced, XmlNode TextObject)
        {
            try
            {
                XmlAttribute ItalicAttribute = XmlTheme.CreateAttribute("Italic");
                ItalicAttribute.Value = Italiced;
                TextObject.Attributes.Append(ItalicAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saved as Bold. The loaders OR in FontStyle.Bold when it parses as true.
        /// </summary>
        private void AddXmlBold(string Bolded, XmlNode TextObject)
        {
            try
            {
                XmlAttribute BoldAttribute = XmlTheme.CreateAttribute("Bold");
                BoldAttribute.Value = Bolded;
                TextObject.Attributes.Append(BoldAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// FontName holds the family name, from which the loaders build a FontFamily.
        /// </summary>
        private void AddXmlFontName(string FontName, XmlNode TextObject)
        {
            try
            {
                XmlAttribute FontNameAttribute = XmlTheme.CreateAttribute("FontName");
                FontNameAttribute.Value = FontName;
                TextObject.Attributes.Append(FontNameAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The loaders read FontSize only when FontName is also present.
        /// </summary>
        private void AddXmlFontSize(string Fontsize, XmlNode TextObject)
        {
            try
            {
                XmlAttribute FontsizeAttribute = XmlTheme.CreateAttribute("FontSize");
                FontsizeAttribute.Value = Fontsize;
                TextObject.Attributes.Append(FontsizeAttribute);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Marks the theme as edited by adding ' *' to the title once. A title that already holds
        /// an asterisk is left as it is, so 'Themes - Ocean' becomes 'Themes - Ocean *'.
        /// </summary>
        public void addAsterix()
        {
            try
            {
                if (!Text.Contains("*"))
                {
                    Text = Text + " *";
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        private XmlNode AddXmlFieldObject(FieldObject MyFieldObject, XmlNode SectionNode)
        {
            try
            {
                // Applies the same first-only rule and writes the same attributes as for text
                // objects, so showThemeField reads them under the same names.
                if (SectionNode.SelectSingleNode("FieldObject") != null)
                    return null;
                XmlNode FieldNode = XmlTheme.CreateNode(XmlNodeType.Element, "FieldObject", null);
                AddXmlName("FieldObject", FieldNode);
                AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(MyFieldObject.Border.BackgroundColor).ToString(), FieldNode);
                AddXmlForeColor(System.Drawing.ColorTranslator.ToWin32(MyFieldObject.Color).ToString(), FieldNode);
                AddXmlBold(MyFieldObject.Font.Bold.ToString(), FieldNode);
                AddXmlFontName(MyFieldObject.Font.Name, FieldNode);
                AddXmlFontSize(MyFieldObject.Font.Size.ToString(), FieldNode);
                AddXmlItalic(MyFieldObject.Font.Italic.ToString(), FieldNode);
                AddXmlStrikeThrough(MyFieldObject.Font.Strikeout.ToString(), FieldNode);
                AddXmlUnderline(MyFieldObject.Font.Underline.ToString(), FieldNode);
                return FieldNode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Walks the section's objects and appends at most one element per kind. It returns the
        /// same section node it was given.
        /// </summary>
        private XmlNode AddControlsInSection(Section MySection, XmlNode SectionNode)
        {
            try
            {
                XmlNode XMlThemeItem;
                for (int i = 0; i < MySection.ReportObjects.Count; i++)
                {
                    if (MySection.ReportObjects[i] is BoxObject)
                    {
                        BoxObject MyBoxObject = (BoxObject)MySection.ReportObjects[i];
                        XMlThemeItem = AddXmlBoxObject(MyBoxObject, SectionNode);
                        if (XMlThemeItem != null)
                            SectionNode.AppendChild(XMlThemeItem);
                    }
                    if (MySection.ReportObjects[i] is FieldObject)
                    {
                        FieldObject MyFieldObject = (FieldObject)MySection.ReportObjects[i];
                        XMlThemeItem = AddXmlFieldObject(MyFieldObject, SectionNode);
                        if (XMlThemeItem != null)
                            SectionNode.AppendChild(XMlThemeItem);
                    }
                    if (MySection.ReportObjects[i] is LineObject)
                    {
                        LineObject MyLineObject = (LineObject)MySection.ReportObjects[i];
                        XMlThemeItem = AddXmlLineObject(MyLineObject, SectionNode);
                        if (XMlThemeItem != null)
                            if (MyLineObject.Name != "Line3")
                                SectionNode.AppendChild(XMlThemeItem);

                    }
                    if (MySection.ReportObjects[i] is TextObject)
                    {
                        TextObject MyTextObject = (TextObject)MySection.ReportObjects[i];
                        XMlThemeItem = AddXmlTextObject(MyTextObject, SectionNode);
                        if (XMlThemeItem != null)
                        {
                            // A 'Fuzzy' text object is built but not appended, so the next text
                            // object in the section can take the slot. For objects [Fuzzy1,
                            // Title], Title is recorded.
                            if (!MyTextObject.Name.StartsWith("Fuzzy"))
                            {
                                SectionNode.AppendChild(XMlThemeItem);
                            }
                        }

                    }
                }
                return SectionNode;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private XmlNode AddXmlBoxObject(BoxObject MyBoxObject, XmlNode SectionNode)
        {
            try
            {
                // Records only the first box in each section, with its fill as BackColor and its
                // border as ForeColor.
                if (SectionNode.SelectSingleNode("BoxObject") != null)
                    return null;
                XmlNode BoxNode = XmlTheme.CreateNode(XmlNodeType.Element, "BoxObject", null);
                AddXmlName("BoxObject", BoxNode);
                AddXmlBackColor(System.Drawing.ColorTranslator.ToWin32(MyBoxObject.FillColor).ToString(), BoxNode);
                AddXmlForeColor(System.Drawing.ColorTranslator.ToWin32(MyBoxObject.LineColor).ToString(), BoxNode);
                AddXmlLineThickness(MyBoxObject.LineThickness.ToString(), BoxNode);
                AddXmlDropShadow(MyBoxObject.Border.HasDropShadow.ToString(), BoxNode);
                // Uses the same style numbers as AddXmlLineObject, without the suppression check.
                switch (MyBoxObject.LineStyle)
                {
                    case CrystalDecisions.Shared.LineStyle.DashLine:
                        AddXmlLineStyle("3", BoxNode);
                        break;
                    case CrystalDecisions.Shared.LineStyle.DotLine:
                        AddXmlLineStyle("4", BoxNode);
                        break;
                    case CrystalDecisions.Shared.LineStyle.DoubleLine:
                        AddXmlLineStyle("2", BoxNode);
                        break;
                    case CrystalDecisions.Shared.LineStyle.NoLine:
                        AddXmlLineStyle("0", BoxNode);
                        break;
                    case CrystalDecisions.Shared.LineStyle.SingleLine:
                        AddXmlLineStyle("1", BoxNode);
                        break;
                    case CrystalDecisions.Shared.LineStyle.BlankLine:
                        AddXmlLineStyle("5", BoxNode);
                        break;
                    case CrystalDecisions.Shared.LineStyle.FirstInvalidLineStyle:
                        AddXmlLineStyle("6", BoxNode);
                        break;
                    default:
                        break;
                }
                return BoxNode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Toolbar Save As. Shows the name dialog, and only when SaveAsContinue is true does it
        /// save under the new name and clear the title's asterisk.
        /// </summary>
        private void tsSaveAs_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmThemeSaveAs frm = new frmThemeSaveAs();
                frm.ShowDialog(this);
                if (HelperClass.clsModule.SaveAsContinue)
                {
                    SaveThemeAs();
                    removeAstrix();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wired to tsSave, which is enabled only while a customized theme is applied.
        /// </summary>
        private void tiSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveTheme();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes every asterisk and trims the title, so 'Themes - Ocean *' becomes 'Themes -
        /// Ocean'. An asterisk inside a theme caption is removed as well.
        /// </summary>
        public void removeAstrix()
        {
            try
            {
                if (Text.Contains("*"))
                {
                    Text = Text.Replace("*", "");
                    Text = Text.Trim();
                }
            }
            catch (Exception exc)
            {

                throw exc;
            }
        }

        /// <summary>
        /// Handles a click on a theme link. With unsaved edits, it only offers to save and then
        /// clears the marker; the clicked theme is applied on the next click. Without unsaved
        /// edits, it retitles the form and either applies the theme or reloads the plain template.
        /// </summary>
        private void ThemeSelectionChanged(TaskPanelGroupItem TPGItem)
        {
            try
            {
                if (Text.Contains("*"))
                {
                    DialogResult Response = MessageBox.Show(NorleNia.HelperClass.clsHelper.getTranslation(NorleNia.HelperClass.clsHelper.getError("420029", SelectedThemeName), showMessageBox: false), NorleNia.HelperClass.clsHelper.getTranslation("Save", showMessageBox: false), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (Response == DialogResult.Yes)
                    {
                        // A standard theme, or no theme, cannot be overwritten, so it goes through
                        // Save As. A customized theme is saved in place.
                        if (SelectedTheme == null || !SelectedTheme.IsCustomized)
                        {
                            frmThemeSaveAs frm = new frmThemeSaveAs();
                            frm.ShowDialog(this);
                            if (HelperClass.clsModule.SaveAsContinue)
                            {
                                SaveThemeAs();
                            }
                        }
                        else
                        {
                            SaveTheme();
                        }
                    }
                    // The marker is cleared after Yes and after No alike, so the next click on a
                    // link switches themes.
                    removeAstrix();
                }
                else
                {
                    SelectedThemeName = TPGItem.Caption;
                    this.Text = NorleNia.HelperClass.clsHelper.getTranslation("Themes", showMessageBox: false) + " - " + TPGItem.Caption;
                    // Index 1 is the 'No Theme' link, which AddToCollection adds first.
                    if (TPGItem.Index == 1)
                    {
                        SelectedTheme = null;
                        miSave.Enabled = false;
                        tsSave.Enabled = false;
                        // Reloading the template drops every applied style. The return skips the
                        // grid refresh below, which wndTaskPanel_ItemClick then does itself.
                        ShowReport();
                        return;
                    }
                    else
                    {
                        Apply();
                    }
                }
                // The grid is reloaded so that it shows the selected object's values under the
                // newly applied theme.
                if (panelRptObjectsTreeView.SelectedNode != null)
                {
                    if (panelRptObjectsTreeView.SelectedNode.Level > 0)
                    {
                        GetPropertyDetails(panelRptObjectsTreeView.SelectedNode);
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors here are shown rather than rethrown, so a failed fetch or apply leaves
                // the form open.
                MessageBox.Show(exc.Message,NorleNia.HelperClass.clsHelper.getTranslation("Unable to Select Theme", showMessageBox: false), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Has the same body as panelRptObjectsTreeView_AfterSelect. It renames group 2 after the
        /// selection, then reloads the grid.
        /// </summary>
        private void trvReportObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                switch (e.Node.Level)
                {
                    case 1:
                        _TPGItem.Caption = e.Node.Text;
                        break;
                    case 2:
                        _TPGItem.Caption = e.Node.Parent.Text + " {" + e.Node.Text + "}";//Last Node
                        break;
                }
                wndTaskPanel.Refresh();
                GetPropertyDetails(e.Node);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wired to the tree in InitializeComponent. At level 0 the caption stays as it is, but
        /// GetPropertyDetails still runs and disables the grid.
        /// </summary>
        private void panelRptObjectsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                switch (e.Node.Level)
                {
                    case 1:
                        _TPGItem.Caption = e.Node.Text;
                        break;
                    case 2:
                        // A level-2 caption joins the section and the kind, for example 'Page
                        // Header 1 {Text Items}'.
                        _TPGItem.Caption = e.Node.Parent.Text + " {" + e.Node.Text + "}";//Last Node
                        break;
                }
                wndTaskPanel.Refresh();
                GetPropertyDetails(e.Node);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Cancels every expand or collapse, so the groups keep the layout that BuilTaskPanel gave
        /// them.
        /// </summary>
        private void wndTaskPanel_GroupExpanding(object sender, AxXtremeTaskPanel._DTaskPanelEvents_GroupExpandingEvent e)
        {
            e.cancel = true;
        }

        private void wndTaskPanel_ItemClick(object sender, AxXtremeTaskPanel._DTaskPanelEvents_ItemClickEvent e)
        {
            try
            {
                // Only links in group 0, the theme list, react. The embedded tree and grid items
                // in groups 1 and 2 are ignored.
                if (e.item.Group.Id == 0)
                {
                    // The clicked link is stored before ThemeSelectionChanged runs, because Apply
                    // reads TPGItemClicked rather than the item passed to it.
                    TPGItemClicked = e.item;
                    ThemeSelectionChanged(e.item);
                    RefreshAfterApplyingThemeonRPT();
                    if (panelRptObjectsTreeView.SelectedNode != null)
                    {
                        // Runs at any level, including level 0 where it disables the grid, and it
                        // can follow a grid load that ThemeSelectionChanged has already done.
                        GetPropertyDetails(panelRptObjectsTreeView.SelectedNode);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private void miExit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Close raises FormClosing, so the save prompts in CanCloseForm still run and may
                // keep the form open.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, NorleNia.HelperClass.clsHelper.getTranslation("Error on Form Close", showMessageBox: false), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Follows the same flow as the toolbar Save As handler.
        /// </summary>
        private void miSaveAs_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmThemeSaveAs frm = new frmThemeSaveAs();
                frm.ShowDialog(this);
                if (HelperClass.clsModule.SaveAsContinue)
                {
                    SaveThemeAs();
                    removeAstrix();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Enabled together with tsSave, and only for customized themes.
        /// </summary>
        private void miSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveTheme();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the template save request directly; any failure is rethrown to the caller.
        /// </summary>
        private void miSaveTemplate_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveTemplate();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns imageList1, then lets Form
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: the viewer sits in the left panel of splitContainer1, the tree, task
        /// panel and grid sit on the right, and the menu and toolbar sit above. It wires
        /// ValueChanged, ItemClick, GroupExpanding, the tree's AfterSelect and the form's Load,
        /// FormClosing and FormClosed to the handlers above. The Edit menu starts hidden and both
        /// Save items start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmThemeDesigner));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.crTemplateDesignerViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.panelRptObjectsTreeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.wndTaskPanel = new AxXtremeTaskPanel.AxTaskPanel();
            this.wndPropertyGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tiSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tiSaveTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miSaveTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewSection = new System.Windows.Forms.ToolStripMenuItem();
            this.miAddReportObject = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wndTaskPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wndPropertyGrid)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.crTemplateDesignerViewer);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelRptObjectsTreeView);
            this.splitContainer1.Panel2.Controls.Add(this.wndTaskPanel);
            this.splitContainer1.Panel2.Controls.Add(this.wndPropertyGrid);
            this.splitContainer1.Size = new System.Drawing.Size(883, 566);
            this.splitContainer1.SplitterDistance = 590;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // crTemplateDesignerViewer
            // 
            this.crTemplateDesignerViewer.ActiveViewIndex = -1;
            this.crTemplateDesignerViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.crTemplateDesignerViewer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.crTemplateDesignerViewer.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.crTemplateDesignerViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.crTemplateDesignerViewer.CachedPageNumberPerDoc = 10;
            this.crTemplateDesignerViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.crTemplateDesignerViewer.DisplayStatusBar = false;
            this.crTemplateDesignerViewer.EnableDrillDown = false;
            this.crTemplateDesignerViewer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.crTemplateDesignerViewer.ImeMode = System.Windows.Forms.ImeMode.On;
            this.crTemplateDesignerViewer.Location = new System.Drawing.Point(0, -24);
            this.crTemplateDesignerViewer.Name = "crTemplateDesignerViewer";
            this.crTemplateDesignerViewer.ShowExportButton = false;
            this.crTemplateDesignerViewer.ShowGotoPageButton = false;
            this.crTemplateDesignerViewer.ShowGroupTreeButton = false;
            this.crTemplateDesignerViewer.ShowPageNavigateButtons = false;
            this.crTemplateDesignerViewer.ShowParameterPanelButton = false;
            this.crTemplateDesignerViewer.ShowPrintButton = false;
            this.crTemplateDesignerViewer.ShowRefreshButton = false;
            this.crTemplateDesignerViewer.ShowTextSearchButton = false;
            this.crTemplateDesignerViewer.ShowZoomButton = false;
            this.crTemplateDesignerViewer.Size = new System.Drawing.Size(592, 590);
            this.crTemplateDesignerViewer.TabIndex = 0;
            this.crTemplateDesignerViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            // 
            // panelRptObjectsTreeView
            // 
            this.panelRptObjectsTreeView.ImageIndex = 0;
            this.panelRptObjectsTreeView.ImageList = this.imageList1;
            this.panelRptObjectsTreeView.Location = new System.Drawing.Point(116, 152);
            this.panelRptObjectsTreeView.Name = "panelRptObjectsTreeView";
            this.panelRptObjectsTreeView.SelectedImageIndex = 0;
            this.panelRptObjectsTreeView.Size = new System.Drawing.Size(121, 97);
            this.panelRptObjectsTreeView.TabIndex = 5;
            this.panelRptObjectsTreeView.Visible = false;
            this.panelRptObjectsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.panelRptObjectsTreeView_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Themes.png");
            this.imageList1.Images.SetKeyName(1, "AlignTableCellMiddleCenter.png");
            this.imageList1.Images.SetKeyName(2, "Suggestion-forecolor2.png");
            this.imageList1.Images.SetKeyName(3, "norrelix.ico");
            this.imageList1.Images.SetKeyName(4, "Suggestion - Section.png");
            // 
            // wndTaskPanel
            // 
            this.wndTaskPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wndTaskPanel.Location = new System.Drawing.Point(0, 49);
            this.wndTaskPanel.Name = "wndTaskPanel";
            this.wndTaskPanel.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wndTaskPanel.OcxState")));
            this.wndTaskPanel.Size = new System.Drawing.Size(293, 514);
            this.wndTaskPanel.TabIndex = 4;
            this.wndTaskPanel.ItemClick += new AxXtremeTaskPanel._DTaskPanelEvents_ItemClickEventHandler(this.wndTaskPanel_ItemClick);
            this.wndTaskPanel.GroupExpanding += new AxXtremeTaskPanel._DTaskPanelEvents_GroupExpandingEventHandler(this.wndTaskPanel_GroupExpanding);
            // 
            // wndPropertyGrid
            // 
            this.wndPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.wndPropertyGrid.Name = "wndPropertyGrid";
            this.wndPropertyGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wndPropertyGrid.OcxState")));
            this.wndPropertyGrid.Size = new System.Drawing.Size(289, 517);
            this.wndPropertyGrid.TabIndex = 6;
            this.wndPropertyGrid.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.wndPropertyGrid_ValueChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSave,
            this.toolStripSeparator1,
            this.tiSaveAs,
            this.toolStripSeparator3,
            this.tiSaveTemplate,
            this.toolStripSeparator2});
            this.toolStrip2.Location = new System.Drawing.Point(0, 24);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(883, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsSave
            // 
            this.tsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSave.Enabled = false;
            this.tsSave.Image = global::NorleNia.Properties.Resources.Save;
            this.tsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSave.Name = "tsSave";
            this.tsSave.Size = new System.Drawing.Size(23, 22);
            this.tsSave.Text = "&Save";
            this.tsSave.Click += new System.EventHandler(this.tiSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tiSaveAs
            // 
            this.tiSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tiSaveAs.Image = global::NorleNia.Properties.Resources.SaveAll;
            this.tiSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tiSaveAs.Name = "tiSaveAs";
            this.tiSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tiSaveAs.Text = "&Save As";
            this.tiSaveAs.Click += new System.EventHandler(this.tsSaveAs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tiSaveTemplate
            // 
            this.tiSaveTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tiSaveTemplate.Enabled = false;
            this.tiSaveTemplate.Image = global::NorleNia.Properties.Resources.SaveFormDesign;
            this.tiSaveTemplate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tiSaveTemplate.Name = "tiSaveTemplate";
            this.tiSaveTemplate.Size = new System.Drawing.Size(23, 22);
            this.tiSaveTemplate.Text = "Save Template";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.miEdit});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(883, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSave,
            this.miSaveAs,
            this.toolStripSeparator4,
            this.miSaveTemplate,
            this.toolStripSeparator6,
            this.miExit});
            this.miFile.Name = "miFile";
            this.miFile.Size = new System.Drawing.Size(37, 20);
            this.miFile.Text = "File";
            // 
            // miSave
            // 
            this.miSave.Enabled = false;
            this.miSave.Image = global::NorleNia.Properties.Resources.Save;
            this.miSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miSave.Name = "miSave";
            this.miSave.Size = new System.Drawing.Size(163, 22);
            this.miSave.Text = "Save Theme";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miSaveAs
            // 
            this.miSaveAs.Image = global::NorleNia.Properties.Resources.SaveAll;
            this.miSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miSaveAs.Name = "miSaveAs";
            this.miSaveAs.Size = new System.Drawing.Size(163, 22);
            this.miSaveAs.Text = "Save Theme As...";
            this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(160, 6);
            // 
            // miSaveTemplate
            // 
            this.miSaveTemplate.Image = global::NorleNia.Properties.Resources.SaveFormDesign;
            this.miSaveTemplate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miSaveTemplate.Name = "miSaveTemplate";
            this.miSaveTemplate.Size = new System.Drawing.Size(163, 22);
            this.miSaveTemplate.Text = "Save Template";
            this.miSaveTemplate.Click += new System.EventHandler(this.miSaveTemplate_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(160, 6);
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.Size = new System.Drawing.Size(163, 22);
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miEdit
            // 
            this.miEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewSection,
            this.miAddReportObject});
            this.miEdit.Name = "miEdit";
            this.miEdit.Size = new System.Drawing.Size(39, 20);
            this.miEdit.Text = "E&dit";
            this.miEdit.Visible = false;
            // 
            // miNewSection
            // 
            this.miNewSection.Image = global::NorleNia.Properties.Resources.AlignTableCellMiddleCenter;
            this.miNewSection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miNewSection.Name = "miNewSection";
            this.miNewSection.Size = new System.Drawing.Size(172, 22);
            this.miNewSection.Text = "Add New Section";
            // 
            // miAddReportObject
            // 
            this.miAddReportObject.Image = global::NorleNia.Properties.Resources.NewReport;
            this.miAddReportObject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.miAddReportObject.Name = "miAddReportObject";
            this.miAddReportObject.Size = new System.Drawing.Size(172, 22);
            this.miAddReportObject.Text = "Add Report Object";
            // 
            // frmThemeDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(883, 566);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmThemeDesigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Themes";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmThemeDesigner_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmThemeDesigner_FormClosed);
            this.Load += new System.EventHandler(this.frmThemeDesigner_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wndTaskPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wndPropertyGrid)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Report Property Settings

        /// <summary>
        /// A plain holder for a section's name and background colour. The ReadOnly and Category
        /// attributes tell a System.ComponentModel property grid how to show each member.
        /// </summary>
        public class SectionPropertySettings
        {
            string name = "";
            /// <summary>
            /// Stays Transparent until a value is set.
            /// </summary>
            Color backcolor = Color.Transparent;

            public SectionPropertySettings()
            {

            }

            [ReadOnly(true)]
            [CategoryAttribute("Display")]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            [CategoryAttribute("Display")]
            public Color BackColor
            {
                get
                {
                    return backcolor;
                }
                set
                {
                    backcolor = value;
                }
            }
        }

        /// <summary>
        /// A holder for a text object's display and font settings, grouped under the Display and
        /// Font categories. FontName offers the installed families through FileNameConverter.
        /// </summary>
        public class TextPropertySettings
        {
            string name = "";
            Color backcolor = Color.Transparent;
            Color forecolor = Color.Transparent;
            /// <summary>
            /// fontsize starts at 0 and fontname at null; the four flags start false.
            /// </summary>
            decimal fontsize;
            string fontname;
            bool bold;
            bool italic;
            bool strikethrough;
            bool underline;

            public TextPropertySettings()
            {

            }

            [ReadOnly(true)]
            [CategoryAttribute("Display")]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            [CategoryAttribute("Display")]
            public Color BackColor
            {
                get
                {
                    return backcolor;
                }
                set
                {
                    backcolor = value;
                }
            }

            [CategoryAttribute("Display")]
            public Color ForeColor
            {
                get
                {
                    return forecolor;
                }
                set
                {
                    forecolor = value;
                }
            }

            [CategoryAttribute("Font")]
            public decimal FontSize
            {
                get
                {
                    return fontsize;
                }
                set
                {
                    fontsize = value;
                }
            }

            [CategoryAttribute("Font")]
            public bool Bold
            {
                get
                {
                    return bold;
                }
                set
                {
                    bold = value;
                }
            }

            [CategoryAttribute("Font")]
            public bool Italic
            {
                get
                {
                    return italic;
                }
                set
                {
                    italic = value;
                }
            }

            [CategoryAttribute("Font")]
            public bool StrikeThrough
            {
                get
                {
                    return strikethrough;
                }
                set
                {
                    strikethrough = value;
                }
            }

            [CategoryAttribute("Font")]
            public bool Underline
            {
                get
                {
                    return underline;
                }
                set
                {
                    underline = value;
                }
            }

            /// <summary>
            /// The converter offers installed font family names as suggestions without restricting
            /// the value.
            /// </summary>
            [CategoryAttribute("Font"), TypeConverter(typeof(FileNameConverter))]
            public string FontName
            {
                get
                {
                    return fontname;
                }
                set
                {
                    fontname = value;
                }
            }
        }

        /// <summary>
        /// A holder for a line's name, colour, style and thickness. Its colour starts Black, while
        /// the other holders start Transparent.
        /// </summary>
        public class LinePropertySettings
        {
            string name = "";
            Color linecolor = Color.Black;
            LineStyle linestyle;
            int linethickness;

            public LinePropertySettings()
            {

            }

            [CategoryAttribute("Display"), ReadOnly(true)]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            [CategoryAttribute("Display")]
            public Color LineColor
            {
                get
                {
                    return linecolor;
                }
                set
                {
                    linecolor = value;
                }
            }

            [CategoryAttribute("Display")]
            public LineStyle LineStyle
            {
                get
                {
                    return linestyle;
                }
                set
                {
                    linestyle = value;
                }
            }

            [CategoryAttribute("Display")]
            public int LineThickness
            {
                get
                {
                    return linethickness;
                }
                set
                {
                    linethickness = value;
                }
            }
        }
        /// <summary>
        /// A holder for a box's fill, border colour, style, thickness and drop shadow. Both colours
        /// start Transparent.
        /// </summary>
        public class BoxPropertySettings
        {
            string name = "";
            Color backcolor = Color.Transparent;
            Color linecolor = Color.Transparent;
            LineStyle linestyle;
            int linethickness;
            bool dropshadow;

            public BoxPropertySettings()
            {

            }

            [ReadOnly(true)]
            [CategoryAttribute("Display")]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            [CategoryAttribute("Display")]
            public Color BackColor
            {
                get
                {
                    return backcolor;
                }
                set
                {
                    backcolor = value;
                }
            }

            [CategoryAttribute("Display")]
            public Color LineColor
            {
                get
                {
                    return linecolor;
                }
                set
                {
                    linecolor = value;
                }
            }

            [CategoryAttribute("Display")]
            public LineStyle LineSyle
            {
                get
                {
                    return linestyle;
                }
                set
                {
                    linestyle = value;
                }
            }

            [CategoryAttribute("Display")]
            public int LineThickness
            {
                get
                {
                    return linethickness;
                }
                set
                {
                    linethickness = value;
                }
            }

            [CategoryAttribute("Display")]
            public bool DropShadow
            {
                get
                {
                    return dropshadow;
                }
                set
                {
                    dropshadow = value;
                }
            }
        }
        /// <summary>
        /// A StringConverter that offers the installed font families as a drop-down list while
        /// still accepting any typed text.
        /// </summary>
        public class FileNameConverter : StringConverter
        {
            public System.Drawing.Text.InstalledFontCollection MyFontColl;
            private string[] MyFontList;
            /// <summary>
            /// Builds the list of family names once per converter instance, on the first call, and
            /// always reports that standard values exist.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                if (MyFontColl == null)
                {
                    MyFontColl = new InstalledFontCollection();
                    MyFontList = new string[MyFontColl.Families.Length];
                    for (int i = 0; i < MyFontColl.Families.Length; i++)
                    {
                        MyFontList[i] = MyFontColl.Families[i].Name;
                    }
                }
                return true;
            }
            /// <summary>
            /// MyFontList is filled only inside GetStandardValuesSupported, so this returns the
            /// family names only after that method has run.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(MyFontList);
            }
            /// <summary>
            /// Returning false lets the user type a name that is not in the list.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }
        }
        #endregion
    }
}
