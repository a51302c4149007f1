// Replacement for the back-office server, which can't be had here. It serves the requests that
// the theme designer posts (the request XML is the body, the reply is the body) from files:
// templates (FileType TM) and standard themes (RT) shipped under Data\, and the customised themes
// and saved templates that Update/COMSET stores in a folder given at its start. It serves only
// what the designer asks; a request it can't serve gets <Error><Message>...</Message></Error>.
namespace BackOffice
{
    using System;
    using System.IO;
    using System.Net;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public class BackOfficeServer
    {
        private readonly string SeedFolder;
        private readonly string StoreFolder;
        private HttpListener Listener;

        /// <summary>
        /// SeedFolder holds Templates\ and StandardThemes\; StoreFolder takes what is saved.
        /// </summary>
        public BackOfficeServer(string SeedFolder, string StoreFolder)
        {
            this.SeedFolder = SeedFolder;
            this.StoreFolder = StoreFolder;
            Directory.CreateDirectory(Path.Combine(StoreFolder, "Templates"));
            Directory.CreateDirectory(Path.Combine(StoreFolder, "CustomizedThemes"));
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the port and serves each request in turn on a thread of its own.
        /// </summary>
        public void Start(int Port)
        {
            Listener = new HttpListener();
            Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            Listener.Start();
            Thread Worker = new Thread(Serve);
            Worker.IsBackground = true;
            Worker.Start();
        }

        public void Stop()
        {
            Listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext Context;
                try
                {
                    Context = Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] Reply;
                using (MemoryStream Body = new MemoryStream())
                {
                    Context.Request.InputStream.CopyTo(Body);
                    Reply = Answer(Encoding.UTF8.GetString(Body.ToArray()));
                }
                Context.Response.ContentType = "text/xml";
                Context.Response.ContentLength64 = Reply.Length;
                Context.Response.OutputStream.Write(Reply, 0, Reply.Length);
                Context.Response.Close();
            }
        }

        /// <summary>
        /// The reply to one request.
        /// </summary>
        public byte[] Answer(string RequestText)
        {
            try
            {
                XmlDocument Request = new XmlDocument();
                Request.LoadXml(RequestText);
                string Call = Text(Request, "FunctionMethod") + "/" + Text(Request, "FunctionObject");
                string FileType = Text(Request, "FileType");
                string FileName = Text(Request, "FileName");
                if (Call == "Query/COMGET" && FileType == "TM")
                    return File.ReadAllBytes(Existing(Path.Combine(StoreFolder, "Templates", FileName + ".rpt"), Path.Combine(SeedFolder, "Templates", FileName + ".rpt")));
                if (Call == "Query/COMGET" && FileType == "LT")
                    return Encoding.UTF8.GetBytes("<Query><StandardThemes>" + ListThemes(Path.Combine(SeedFolder, "StandardThemes")) + "</StandardThemes><CustomizedThemes>" + ListThemes(Path.Combine(StoreFolder, "CustomizedThemes")) + "</CustomizedThemes></Query>");
                if (Call == "Query/COMGET" && FileType == "RT")
                    return File.ReadAllBytes(Existing(Path.Combine(StoreFolder, "CustomizedThemes", FileName + ".xml"), Path.Combine(SeedFolder, "StandardThemes", FileName + ".xml")));
                if (Call == "Update/COMSET" && (FileType == "RT" || FileType == "TM"))
                {
                    string Target = FileType == "RT" ? Path.Combine(StoreFolder, "CustomizedThemes", FileName + ".xml") : Path.Combine(StoreFolder, "Templates", FileName + ".rpt");
                    File.WriteAllText(Target, Find(Request, "FunctionXMLIn").InnerXml);
                    return Encoding.UTF8.GetBytes("<Update><Status>Saved</Status></Update>");
                }
                throw new InvalidOperationException("The back-office server does not serve " + Call + " " + FileType + ".");
            }
            catch (Exception ex)
            {
                return Encoding.UTF8.GetBytes("<Error><Message>" + SecurityElement.Escape(ex.Message) + "</Message></Error>");
            }
        }

        /// <summary>
        /// The first of the paths whose file exists.
        /// </summary>
        private static string Existing(string First, string Second)
        {
            if (File.Exists(First))
                return First;
            if (File.Exists(Second))
                return Second;
            throw new FileNotFoundException("There is no file " + Path.GetFileName(Second) + ".");
        }

        private static string ListThemes(string Folder)
        {
            string[] Files = Directory.GetFiles(Folder, "*.xml");
            Array.Sort(Files, StringComparer.OrdinalIgnoreCase);
            StringBuilder List = new StringBuilder();
            foreach (string ThemeFile in Files)
            {
                List.Append("<FileName>" + SecurityElement.Escape(Path.GetFileName(ThemeFile)) + "</FileName>");
            }
            return List.ToString();
        }

        /// <summary>
        /// The first element of that name in the request, whatever the case of its letters: the
        /// requests spell "filename" and "FileName", "setupcomset" and "SetupComset".
        /// </summary>
        private static XmlElement Find(XmlNode Parent, string Name)
        {
            foreach (XmlNode Child in Parent.ChildNodes)
            {
                if (Child is XmlElement && string.Equals(Child.LocalName, Name, StringComparison.OrdinalIgnoreCase))
                    return (XmlElement)Child;
                XmlElement Found = Find(Child, Name);
                if (Found != null)
                    return Found;
            }
            return null;
        }

        private static string Text(XmlNode Request, string Name)
        {
            XmlElement Found = Find(Request, Name);
            return Found == null ? "" : Found.InnerText.Trim();
        }
    }
}
