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

                // CreateText truncates the file before Save runs, so a failure while saving can
                // leave the file empty or partial.
                System.IO.StreamWriter writer = System.IO.File.CreateText(path);
                doc.Save(writer);
                writer.Close();
                return "true";
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }
    }
}
