/*
 * Fills a ResultXMLReader's fields from a result file in the flat layout, where each record is an
 * element whose values sit in attributes. The file is read once, forward only. Each element is
 * matched by name, and a match copies its attributes into the fields, so a later element with the
 * same name overwrites an earlier one. Every result element adds one more Result, and elements
 * with other names are passed over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RenleNia
{
    partial class ResultXMLReader
    {
        /// <summary>
        /// Reads the flat layout: requisition, client, patient, refvet and result elements with
        /// attributes, and a notes element.
        /// </summary>
        private void readFlatLayout(string path)
        {
            // Records which file the fields were read from.
            this.xmlPath = path;

            XmlReaderSettings set = new XmlReaderSettings();
            // DTDs in the file are parsed rather than refused, and with no resolver set below, no
            // external DTD or entity is fetched.
            set.ProhibitDtd = false;
            set.XmlResolver = null;

            // FileShare.ReadWrite lets the file open even while another process has it open for
            // writing.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            reader = XmlTextReader.Create(fs, set);

        while (reader.Read())
            {
                //requisition
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "requisition")
                {
                    // GetAttribute gives null for an absent attribute, so missing values stay
                    // null; only birth_dt below is turned into an empty string.
                    this.requisition_number = reader.GetAttribute("id");
                    this.diagnostic_set_id = reader.GetAttribute("diagnostic_set_id");
                    this.instrument = reader.GetAttribute("instrument");
                    this.run_dt = reader.GetAttribute("run_dt");
                }

                //client
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "client")
                {
                    this.first_name = reader.GetAttribute("first_name");
                    this.last_name = reader.GetAttribute("last_name");
                    this.client_id = reader.GetAttribute("id");
                }

                //patient
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "patient")
                {
                    this.patient_id = reader.GetAttribute("id");
                    this.patient_name = reader.GetAttribute("name");
                    this.patient_species = reader.GetAttribute("species");
                    this.patient_gender = reader.GetAttribute("gender");
                    this.patient_breed = reader.GetAttribute("breed");
                    // The ?? keeps the Split below from being called on null.
                    this.patient_birth_dt = reader.GetAttribute("birth_dt") ?? "";
                    // A birth date with a time part, such as "2015-03-01T00:00:00", is dropped to
                    // empty; only plain dates pass. A missing attribute is empty.
                    string[] arr = this.patient_birth_dt.Split('T');
                    // Any T anywhere in the text splits it, so "2018-01-02" passes unchanged but
                    // any value holding a T becomes empty.
                    if (arr.Length>1) this.patient_birth_dt = "";


                    this.patient_weight_unit = reader.GetAttribute("weight_unit");
                    this.patient_weight = reader.GetAttribute("weight");
                }

                //refvet
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "refvet")
                {
                    this.doctor_first_name = reader.GetAttribute("first_name");
                    this.doctor_last_name = reader.GetAttribute("last_name");
                }

                //notes
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "notes")
                {
                    // ReadString takes the element's text and leaves the reader on the next
                    // markup, usually the end tag of notes. The checks below need an element, so
                    // they skip it, and the loop's Read moves past it.
                    this.instrument_note = reader.ReadString();
                }

                //results
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "result")
                {
                    // Each result element becomes its own Result, appended to resultsList in
                    // document order; absent attributes stay null.
                    Result tmpResult = new Result();
                    tmpResult.assay_name = reader.GetAttribute("assay_name");
                    tmpResult.value_uom_cd = reader.GetAttribute("value_uom_cd");
                    tmpResult.value = reader.GetAttribute("value");
                    tmpResult.qualifier = reader.GetAttribute("qualifier");
                    tmpResult.critical_low = reader.GetAttribute("critical_low");
                    tmpResult.low = reader.GetAttribute("low");
                    tmpResult.high = reader.GetAttribute("high");
                    tmpResult.critical_high = reader.GetAttribute("critical_high");
                    resultsList.Add(tmpResult);

                }

            }//end while

            // The reader is closed before the stream it reads from.
            reader.Dispose();
            fs.Dispose();
        }


    }
}
