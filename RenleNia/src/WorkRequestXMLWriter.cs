/*
 * Writes one work request as an XML file as soon as the object is constructed. The constructor
 * builds the document from a WorkRequest's fields and appends one service_cd element per service
 * code. It then escapes bare ampersands and saves the file under the given folder. The two private
 * helpers format the message timestamp and do the escaping.
 */
using System;
using System.IO;

namespace RenleNia
{
    class WorkRequestXMLWriter
    {
        public WorkRequestXMLWriter(string path, WorkRequest rq)
        {
            string birthdate = "";
                // The 1970-01-01 default leaves the element empty. Any other date becomes
                // MM/dd/yyyy, so March 7, 2015 is written as 03/07/2015.
                if (rq.patient_birth_dt.Year == 1970 && rq.patient_birth_dt.Day == 1 && rq.patient_birth_dt.Month == 1 )
                    birthdate = "";
                else
                    birthdate = rq.patient_birth_dt.Month.ToString("00") + "/" + rq.patient_birth_dt.Day.ToString("00") + "/" + rq.patient_birth_dt.Year.ToString();

            // The weight is formatted in the current culture, so a decimal comma is turned into a
            // point: 4,5 becomes 4.5. The ToString calls on the requisition, client and patient
            // IDs throw if those fields are null.
            string body = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine +
           "<!DOCTYPE message SYSTEM \"work_request_20.dtd\">" + Environment.NewLine +
           "<message message_id=\"\" message_dt=\"" + datetimeFormat(rq.message_dt) + "\"" + Environment.NewLine +
           "message_type=\"Work_Request\" message_sub_type=\"" + rq.message_sub_type + "\"" + Environment.NewLine +
           "message_dtd_version_number=\"2.0\">" + Environment.NewLine +
           "<header>" + Environment.NewLine +
           "<from_application_id></from_application_id>" + Environment.NewLine +
           "<to_application_id></to_application_id>" + Environment.NewLine +
           "</header>" + Environment.NewLine +
           "<body>" + Environment.NewLine +
           "<work_request requisition_number=\"" + rq.requisition_number.ToString() + "\">" + Environment.NewLine +
           "<client client_id=\"" + rq.client_id.ToString() + "\">" + Environment.NewLine +
           "<first_name>" + rq.client_first_name + "</first_name>" + Environment.NewLine +
           "<last_name>" + rq.client_last_name + "</last_name>" + Environment.NewLine +
           "</client>" + Environment.NewLine +
           "<patient patient_id=\"" + rq.patient_id.ToString() + "\" patient_species=\"" + rq.patient_species + "\" patient_gender=\"" + rq.patient_gender + "\">" + Environment.NewLine +
           "<patient_name>" + rq.patient_name + "</patient_name>" + Environment.NewLine +
           "<patient_breed>" + rq.patient_breed + "</patient_breed>" + Environment.NewLine +
           "<patient_birth_dt>" + birthdate + "</patient_birth_dt>" + Environment.NewLine +
           "<patient_weight patient_weight_uom=\"" + rq.patient_weight_unit + "\">" + Environment.NewLine +
           "<weight>" + rq.patient_weight.ToString().Replace(",", ".") + "</weight>" + Environment.NewLine +
           "</patient_weight>" + Environment.NewLine +
           "</patient>" + Environment.NewLine +
           "<doctor>" + Environment.NewLine +
           "<first_name>" + rq.doctor_first_name + "</first_name>" + Environment.NewLine +
           "<last_name>" + rq.doctor_last_name + "</last_name>" + Environment.NewLine +
           "</doctor>" + Environment.NewLine +
           "<!-- There will be one or more services. --> " + Environment.NewLine +
           "<service_add>" + Environment.NewLine;
            string services = "";
            // An empty service_cd list still writes an empty service_add element.
            for (int i = 0; i < rq.service_cd.Count; i++)
            {
                services += "<service_cd>" + rq.service_cd[i] + "</service_cd>" + Environment.NewLine;
            }
            body += services;
            body += "</service_add>" + Environment.NewLine +
           "</work_request>" + Environment.NewLine +
           "</body>" + Environment.NewLine +
           "</message>";

            // The file name carries the current DateTime.Now tick count, so requests written at
            // different moments land in separate files.
            StreamWriter sw = File.CreateText(path + "//ICPrequest_" + DateTime.Now.Ticks.ToString() + ".xml");
            // Escaping runs once on the finished body. A bare "&" becomes "&amp;", while existing
            // entities such as "&lt;" are left as they are.
            sw.WriteLine(replaceXMLillegalChars(body));
            // Closing flushes the writer; without it the file could be left incomplete.
            sw.Close();
        }

        /// <summary>
        /// Uses a fixed en-US culture with a 12-hour clock, so 14:05:09 on March 7, 2015 becomes
        /// 03/07/2015 02:05:09 PM.
        /// </summary>
        private string datetimeFormat(DateTime dt)
        {
            return dt.ToString("MM/dd/yyyy hh:mm:ss tt", new System.Globalization.CultureInfo("en-US"));
        }

        private string replaceXMLillegalChars(string xml)
        {
            // Only the five named entities are spared, so a numeric reference such as &#38;
            // becomes &amp;#38;.
            return System.Text.RegularExpressions.Regex.Replace(xml, "&(?!(amp|apos|quot|lt|gt);)", "&amp;");
        }
    }
}
