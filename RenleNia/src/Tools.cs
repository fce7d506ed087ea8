/*
 * Finds a requisition's PDF attachment in a folder and turns a file's bytes into Base64 text. Both
 * methods report any failure by returning an empty string instead of throwing.
 */
using System;
using System.IO;

namespace RenleNia
{
    class Tools
    {
        public string getAttachmentUrlDiagnosticSetID(string requisitionID, string attachmentfolder)
        {
            string[] fileName = new string[0];
            try
            {
                // Matches any PDF whose name contains the requisition ID. A missing or unreadable
                // folder leaves the empty array, so the method returns "".
                fileName = Directory.GetFiles(attachmentfolder, "*" + requisitionID + "*.pdf");
            }
            catch (Exception)
            {
            }
            if (fileName.Length > 0)
            {
                return fileName[0];
            }
            else
                return ("");
        }

        public string Serialize(string filePath)
        {
            try
            {
                FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, (int)fs.Length);
                fs.Close();
                return Convert.ToBase64String(data);
            }
            catch (Exception)
            {
                return ("");
            }
        }
    }
}
