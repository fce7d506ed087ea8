using System;
using System.Xml;

namespace RenleNia
{
    /// <summary>
    /// Sets one attribute on the first result element and writes the whole file back to the same
    /// path.
    /// </summary>
    class ResultXMLWriter
    {
        private string path = "";
        public ResultXMLWriter(string _path)
        {
            path = _path;
        }

        /// <summary>
        /// Returns the text "true" on success, or the exception message on failure. Callers must
        /// compare strings. A file with no result element is still rewritten and reports "true".
        /// </summary>
        public string editValue(string name, string newValue)
        {
            try
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);

                XmlElement element = (XmlElement)doc.SelectSingleNode("//message//body//result");
                if (element != null) {
                    element.SetAttribute(name, newValue);
                }

                // The document is saved beside the file first and then takes its place, so a
                // failure while saving leaves the file as it was.
                using (System.IO.StreamWriter writer = System.IO.File.CreateText(path + ".tmp"))
                {
                    doc.Save(writer);
                }
                System.IO.File.Replace(path + ".tmp", path, null);
                return "true";
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }
    }
}
