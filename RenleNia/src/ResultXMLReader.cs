/*
 * Parses an instrument result file into public string fields and a list of Result objects. The
 * constructor loads the whole file into an XmlDocument and dispatches on the root element's name;
 * for a message root it then streams the same file with an XmlReader, copying attributes from
 * recognised start elements and, for client, patient, doctor, results and instrument_notes,
 * running an XPath helper against the document. The helpers read the first match of their path,
 * except readResultsData, which reads every assay_result; a missing attribute read through the
 * reader replaces the empty default with null.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System;
using System.Globalization;

namespace RenleNia
{
    partial class ResultXMLReader
    {
        private XmlReader reader;
        public string xmlPath = "";

        public string message_type = "";

        public string requisition_number = "";
        public string instrument = "";
        public string diagnostic_set_id = "";
        public string run_dt = "";

        public string client_id = "";

        public string patient_id = "";
        public string patient_species = "";
        public string patient_gender = "";

        public string first_name = "";
        public string last_name = "";

        public string patient_name = "";
        public string patient_breed = "";
        public string patient_birth_dt = "";
        public string patient_weight = "";
        public string patient_weight_unit = "";   

        public string doctor_first_name = "";
        public string doctor_last_name = "";

        public List<Result> resultsList = new List<Result>();

        public string instrument_note = "";

        public string attachmentBase64 = "";

        /// <summary>
        /// Loaded before the streaming pass, so helpers called mid-stream can query children the
        /// reader has not reached yet.
        /// </summary>
        private XmlDocument doc = new XmlDocument();

        /// <summary>
        /// Exceptions from opening or loading the file are not caught and leave the constructor.
        /// </summary>
        public ResultXMLReader(string path)
        {
            // As in the reference-lab reader, no external DTD or entity is fetched.
            doc.XmlResolver = null;

            using (var reader = new System.IO.StreamReader(new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
            {
                doc.Load(reader);       
            }
            // Only the <message><body><result> layout has message as its root; any other file
            // is read as the flat layout.
            if (doc.DocumentElement.Name != "message")
            {
                // Returns right after, so none of the message parsing below runs for such a file.
                readFlatLayout(path);
                return;
            }
            
            xmlPath = path;

            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are allowed so a DOCTYPE does not make Read throw, while the null resolver
            // keeps external parts unfetched.
            settings.ProhibitDtd = false;
            settings.XmlResolver = null;
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            reader = XmlReader.Create(fs, settings);
            

            // NodeType is checked with every name, so end tags never rerun a branch.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "message")
                {
                    message_type = reader.GetAttribute("message_type");
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "result")
                {
                    requisition_number = reader.GetAttribute("requisition_number");
                    instrument = reader.GetAttribute("instrument");
                    diagnostic_set_id = reader.GetAttribute("diagnostic_set_id");
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "run_dt")
                {
                    // Moves to the node after the start tag and takes its Value as the raw date
                    // text; that node is consumed here, so the loop does not examine it again.
                    reader.Read();
                    run_dt = reader.Value;
                    try
                    {
                        // Parsing with en-US rules reads numeric dates month first.
                        CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
                        DateTime parsed;
                        if (DateTime.TryParse(run_dt, provider, DateTimeStyles.None, out parsed))
                        {
                            // A parsed date is rewritten as the year, two-digit month and day, T,
                            // then two-digit hour, minute and second, joined by dashes and colons;
                            // text that does not parse stays as read, and any fractional seconds
                            // are dropped.
                            run_dt = parsed.Year.ToString() + "-" + parsed.Month.ToString("00") + "-" + parsed.Day.ToString("00") + "T" + parsed.Hour.ToString("00") + ":" + parsed.Minute.ToString("00") + ":" + parsed.Second.ToString("00");
                        }
                    }
                    catch (Exception e)
                    {
                        
                    }

                }
                // client_id comes from the attribute; names come from the first client's child
                // elements.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "client")
                {
                    client_id = reader.GetAttribute("client_id");
                    readClientData("//body/result/client");
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "patient")
                {
                    patient_species = reader.GetAttribute("patient_species");
                    patient_id = reader.GetAttribute("patient_id");
                    patient_gender = reader.GetAttribute("patient_gender");
                    readPatientData("//body/result/patient");
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "doctor")
                {
                    readDoctorData("//body/result/doctor");
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "results")
                {
                    // The XPath matches assay_result under every result, so a file with two
                    // results elements runs it twice and lists every assay twice.
                    readResultsData("//body/result/results/assay_result");
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "instrument_notes")
                {
                    readInstrumentNotesData("//body/result/instrument_notes");
                }
            }

            // CloseInput defaults to false, so fs must be disposed separately to release the file.
            reader.Dispose();
            fs.Dispose();
        }

        //Client node
        private void readClientData(string node)
        {
            // Reads first_name and last_name from the first client match; with several elements of
            // one name, the last wins.
            XmlNodeList nodeList = doc.SelectNodes(node);

            int nodeSize = 0;
            try
            {
                // With no client match, reading nodeList[0] throws and the catch leaves nodeSize
                // at 0, so the names stay empty.
                nodeSize = nodeList[0].ChildNodes.Count;
            }
            catch (Exception exc)
            {

            }

            if (nodeSize > 0)
            {
                for (int i = 0; i < nodeSize; i++)
                {
                    if (nodeList[0].ChildNodes[i].LocalName == "first_name")
                        first_name = nodeList[0].ChildNodes[i].InnerText;

                    if (nodeList[0].ChildNodes[i].LocalName == "last_name")
                        last_name = nodeList[0].ChildNodes[i].InnerText;

                }
            }
        }

        //Patient node
        private void readPatientData(string node)
        {
            // Reads name, breed, birth date and weight from the first patient match; the birth
            // date is kept as raw text, and the sender blanks it when it contains 1970.
            XmlNodeList nodeList = doc.SelectNodes(node);

            int nodeSize = 0;
            try
            {
                nodeSize = nodeList[0].ChildNodes.Count;
            }
            catch (Exception exc)
            {

            }

            if (nodeSize > 0)
            {
                for (int i = 0; i < nodeSize; i++)
                {
                    if (nodeList[0].ChildNodes[i].LocalName == "patient_name")
                        patient_name = nodeList[0].ChildNodes[i].InnerText;

                    if (nodeList[0].ChildNodes[i].LocalName == "patient_breed")
                        patient_breed = nodeList[0].ChildNodes[i].InnerText;

                    if (nodeList[0].ChildNodes[i].LocalName == "patient_birth_dt")
                        patient_birth_dt = nodeList[0].ChildNodes[i].InnerText;

                    if (nodeList[0].ChildNodes[i].LocalName == "patient_weight")
                    {
                        // Takes the first attribute of patient_weight as the unit whatever its
                        // name. The weight is the first child's text. A missing attribute or child
                        // leaves that field empty.
                        if (nodeList[0].ChildNodes[i].Attributes.Count > 0)
                            patient_weight_unit = nodeList[0].ChildNodes[i].Attributes[0].Value;
                        if (nodeList[0].ChildNodes[i].HasChildNodes)
                            patient_weight = nodeList[0].ChildNodes[i].ChildNodes[0].InnerText;
                    }
                }
            }
        }

        //Doctor node
        private void readDoctorData(string node)
        {

            // Same child names as the client reader; only the XPath tells doctor names apart from
            // client names.
            XmlNodeList nodeList = doc.SelectNodes(node);

            int nodeSize = 0;
            try
            {
                nodeSize = nodeList[0].ChildNodes.Count;
            }
            catch (Exception exc)
            {

            }

            if (nodeSize > 0)
            {
                for (int i = 0; i < nodeSize; i++)
                {
                    if (nodeList[0].ChildNodes[i].LocalName == "first_name")
                        doctor_first_name = nodeList[0].ChildNodes[i].InnerText;

                    if (nodeList[0].ChildNodes[i].LocalName == "last_name")
                        doctor_last_name = nodeList[0].ChildNodes[i].InnerText;

                }
            }
        }

        /// <summary>
        /// Builds one Result per assay_result element in document order. A missing assay_name
        /// attribute gives a null name, as in the flat layout.
        /// </summary>
        private void readResultsData(string node)
        {
            XmlNodeList nodeList = doc.SelectNodes(node);

            // One try covers every assay_result: an exception ends the loop, results already added
            // stay, and the one being built is lost.
            try
            {
                for (int i = 0; i < nodeList.Count; i++)
                {
                    Result result = new Result();
                    // An assay_result with no child nodes never enters this loop, so its
                    // assay_name keeps the empty default instead of null; it is still added.
                    for (int j = 0; j < nodeList[i].ChildNodes.Count; j++)
                    {
                        // Reread for every child; the value is the same each time.
                        result.assay_name = nodeList[i].Attributes["assay_name"]?.Value;


                        if (nodeList[i].ChildNodes[j].LocalName == "result_value_uom_cd")
                            result.value_uom_cd = nodeList[i].ChildNodes[j].InnerText;

                        if (nodeList[i].ChildNodes[j].LocalName == "result_value")
                            result.value = nodeList[i].ChildNodes[j].InnerText;
                        if (nodeList[i].ChildNodes[j].LocalName == "assay_reference_range")
                        {
                            // The four range bounds are looked up by local name among
                            // assay_reference_range's children; absent ones stay empty.
                            for (int k = 0; k < nodeList[i].ChildNodes[j].ChildNodes.Count; k++)
                            {
                                if (nodeList[i].ChildNodes[j].ChildNodes[k].LocalName == "low")
                                    result.low = nodeList[i].ChildNodes[j].ChildNodes[k].InnerText;
                                if (nodeList[i].ChildNodes[j].ChildNodes[k].LocalName == "high")
                                    result.high = nodeList[i].ChildNodes[j].ChildNodes[k].InnerText;
                                if (nodeList[i].ChildNodes[j].ChildNodes[k].LocalName == "critical_high")
                                    result.critical_high = nodeList[i].ChildNodes[j].ChildNodes[k].InnerText;
                                if (nodeList[i].ChildNodes[j].ChildNodes[k].LocalName == "critical_low")
                                    result.critical_low = nodeList[i].ChildNodes[j].ChildNodes[k].InnerText;
                            }
                        }

                        if (nodeList[i].ChildNodes[j].LocalName == "result_qualifier")
                            result.qualifier = nodeList[i].ChildNodes[j].InnerText;
                    }
                    resultsList.Add(result);
                }
            }
            catch (Exception exc)
            {

            }


        }

        //Instrument notes
        private void readInstrumentNotesData(string node)
        {

            // Only the first instrument_notes match is read; with no match the catch below leaves
            // the note empty.
            XmlNodeList nodeList = doc.SelectNodes(node);

            int nodeSize = 0;
            try
            {
                nodeSize = nodeList[0].ChildNodes.Count;
            }
            catch (Exception exc)
            {

            }

            // With several instrument_note elements, the last one wins.
            if (nodeSize > 0)
            {
                for (int i = 0; i < nodeSize; i++)
                {
                    if (nodeList[0].ChildNodes[i].LocalName == "instrument_note")
                        instrument_note = nodeList[0].ChildNodes[i].InnerText;
                }
            }
        }
    }
}
