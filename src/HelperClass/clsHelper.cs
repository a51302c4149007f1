namespace NorleNia.HelperClass
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// The client's settings, translations, messages and calls to the back-office server.
    /// </summary>
    public static class clsHelper
    {
        public static string operatorCode = ConfigurationManager.AppSettings["OperatorCode"];
        public static string companyId = ConfigurationManager.AppSettings["CompanyId"];
        private static string BOServerAddress = ConfigurationManager.AppSettings["BOServerAddress"];
        private static string LanguageCode = ConfigurationManager.AppSettings["LanguageCode"];

        /// <summary>
        /// The program's messages by code; {0} and on take getError's arguments.
        /// </summary>
        private static readonly Dictionary<string, string> Messages = new Dictionary<string, string>
        {
            { "420029", "The theme '{0}' has changes that are not saved. Do you want to save them?" },
            { "420030", "The theme template has changes that are not saved. Do you want to save it?" }
        };

        /// <summary>
        /// The Codejock task panel licence string.
        /// </summary>
        public static string TaskPanel()
        {
            return ConfigurationManager.AppSettings["TaskPanelLicense"];
        }

        /// <summary>
        /// The Codejock property grid licence string.
        /// </summary>
        public static string PropertyGrid()
        {
            return ConfigurationManager.AppSettings["PropertyGridLicense"];
        }

        /// <summary>
        /// The text in the operator's language, from the file Translations\[language code].txt
        /// beside the program: one line a text, the text and its translation parted by a tab.
        /// With no language set, no entry, or a file that can't be read, the text comes back
        /// unchanged; showMessageBox shows that read error.
        /// </summary>
        public static string getTranslation(string text, bool showMessageBox)
        {
            try
            {
                if (string.IsNullOrEmpty(LanguageCode))
                    return text;
                foreach (string Line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations", LanguageCode + ".txt")))
                {
                    string[] Parts = Line.Split('\t');
                    if (Parts.Length == 2 && Parts[0] == text)
                        return Parts[1];
                }
                return text;
            }
            catch (Exception ex)
            {
                if (showMessageBox)
                    MessageBox.Show(ex.Message, "Translation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return text;
            }
        }

        /// <summary>
        /// The program's message for the code, with the arguments put into it.
        /// </summary>
        public static string getError(string code, params object[] args)
        {
            try
            {
                return string.Format(Messages[code], args);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts the request to the back-office server and returns its reply. An error reply,
        /// &lt;Error&gt;&lt;Message&gt;...&lt;/Message&gt;&lt;/Error&gt;, throws an exception
        /// with the server's message.
        /// </summary>
        public static string callBOQuery(string xml)
        {
            try
            {
                string Reply = Encoding.UTF8.GetString(PostToServer(xml));
                XmlDocument ReplyXml = new XmlDocument();
                ReplyXml.LoadXml(Reply);
                if (ReplyXml.DocumentElement.Name == "Error")
                    throw new Exception(ReplyXml.DocumentElement.SelectSingleNode("Message").InnerText);
                return Reply;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts the request and writes the reply's bytes to the path, unchecked.
        /// </summary>
        public static void callBOQueryFileNoCheck(string xml, string path)
        {
            try
            {
                File.WriteAllBytes(path, PostToServer(xml));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts the request and writes the reply's bytes to the path, unchecked.
        /// </summary>
        public static void callBOQueryFileOutNoCheck(string xml, string path)
        {
            callBOQueryFileNoCheck(xml, path);
        }

        /// <summary>
        /// Posts the request XML as the body and returns the reply's body.
        /// </summary>
        private static byte[] PostToServer(string xml)
        {
            using (WebClient Client = new WebClient())
            {
                return Client.UploadData(BOServerAddress, "POST", Encoding.UTF8.GetBytes(xml));
            }
        }
    }
}
