/*
 * Loads an XML file into a DataSet once, then reads or writes named columns in the first row of
 * its first table; each change rewrites the whole file at the same path, and failures return an
 * empty string or false.
 */
using System;
using System.Data;

namespace RenleNia
{
    class Settings
    {
        private DataSet settings_xml = new DataSet();
        private string configPath = "";
        public Settings(string path)
        {
            configPath = path;
            settings_xml.ReadXml(configPath);
        }

        public string getSetting(string column)
        {
            try
            {
                // A missing table, row or column throws here, so the catch returns an empty
                // string.
                DataRow row = settings_xml.Tables[0].Rows[0];
                return row[column].ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public Boolean changeSetting(string column, string value)
        {
            try
            {
                DataRow row = settings_xml.Tables[0].Rows[0];
                row[column] = value;

                saveXML();

                return true;
            }
            catch (Exception)
            {
                // If only the save fails, the new value stays in memory while the file keeps the
                // old one.
                return false;
            }
        }

        private void saveXML()
        {
            settings_xml.WriteXml(configPath);
        }
    }
}
