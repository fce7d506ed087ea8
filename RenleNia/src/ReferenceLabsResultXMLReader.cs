/*
 * Parses a reference-lab report file into public string fields, a phone list and a tree of panels
 * and tests. The constructor loads the whole file into an XmlDocument, then streams the same file
 * with an XmlReader; each recognised start element copies its own attributes from the reader and
 * then calls a helper that queries the document by absolute XPath. With repeated practice,
 * accession, patient or specimen elements, helper-filled fields come from the first match while
 * reader attributes come from the last element seen, and the list-building helpers append again on
 * each triggering element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace RenleNia {
    class ReferenceLabsResultXMLReader {
        public string xmlPath = "";
        //labReport
        public string labreportVersion = "";
        public string labreportDownloaddate = "";

        //vendor
        public string vendorCode = "";
        public string vendorName = "";

        //labResults
        public string practiceRequisitionID = "";
        public string requisitionID = "";
        public string requisitionStaffName = "";
        public string secondaryRequisitionID = "";
        public string orderingSystemType = "";
        public string orderingSystemRequisitionId = "";

        //practice
        public string practiceLIMSID = "";
        public string practiceName = "";

        //practiceAddress
        public string streetAddress = "";
        public string city = "";
        public string stateProvinceCode = "";
        public string postalCode = "";
        /// <summary>
        /// Only readPracticePhoneData adds to this list, and nothing clears it.
        /// </summary>
        public List<Phone> phones = new List<Phone>();

        //accession
        public string accessionCode = "";
        public string accessionOrderDate = "";
        public string accessionStatus = "";
        public string accessionComment = "";
        /// <summary>
        /// Set from the first attribute of accessionStatus by position, whatever that attribute is
        /// named.
        /// </summary>
        public string accessionStatusCode = "";

        //patient
        public string patientName = "";
        public string patientReferenceNumber = "";
        public string animalGroup = "";
        public string breed = "";
        public string reproductiveCategory = "";
        /// <summary>
        /// Set from the first attribute of reproductiveCategory by position.
        /// </summary>
        public string reproductiveCategoryCode = "";
        /// <summary>
        /// ageUOM and birthDate are the first and second attributes of the age element, by
        /// position; both stay empty unless age has at least two attributes.
        /// </summary>
        public string ageUOM = "";
        public string birthDate = "";
        /// <summary>
        /// Set from the first attribute of the client element inside patientInformation, by
        /// position.
        /// </summary>
        public string lastName = "";

        //specimen
        public string specimenCollectionDate = "";
        public string specimenHandler = "";

        //requisitionOrderComment
        public string requisitionOrderComment = "";

        //panel
        public List<Panel> panels = new List<Panel>();

        /// <summary>
        /// Lives only for the constructor's streaming pass and is disposed at its end.
        /// </summary>
        private XmlReader reader;
        /// <summary>
        /// Whole-file DOM that every helper queries by XPath; it is loaded before the streaming
        /// pass, so helpers called mid-stream can see elements the reader has not reached yet.
        /// </summary>
        private XmlDocument doc = new XmlDocument();

        /// <summary>
        /// Any exception outside the helpers' own catches, such as a missing panelCode or phone
        /// attribute or malformed XML, escapes the constructor and no object is returned.
        /// </summary>
        public ReferenceLabsResultXMLReader(string path) {
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            // FileShare.ReadWrite lets the file be read while another process still holds it open
            // for writing; the using block closes it once the DOM is built.
            using(StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
                doc.Load(sr);
            }

            XmlReaderSettings set = new XmlReaderSettings();
            // Allowing DTDs keeps a file with a DOCTYPE from making Read throw; the null resolver
            // still stops external fetches.
            set.ProhibitDtd = false;
            set.XmlResolver = null;

            // A second stream over the same file for the forward-only pass, so reader events and
            // DOM queries refer to the same content.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            reader = XmlReader.Create(fs, set);

            // Each branch checks NodeType as well as Name, so an end tag with the same name does
            // not run the branch a second time; GetAttribute returns null for a missing attribute,
            // which then replaces the field's empty default.
            while (reader.Read()) {

                //labReport
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "labReport") {
                    this.labreportVersion = reader.GetAttribute("labReportVersion");
                    this.labreportDownloaddate = reader.GetAttribute("labReportDownloadDate");
                }

                //vendor
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "vendor") {
                    this.vendorCode = reader.GetAttribute("vendorCode");
                    this.vendorName = reader.GetAttribute("vendorName");
                }

                //labResults
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "labResults") {
                    this.practiceRequisitionID = reader.GetAttribute("practiceRequisitionID");
                    this.requisitionID = reader.GetAttribute("requisitionID");
                    this.requisitionStaffName = reader.GetAttribute("requisitionStaffName");
                    this.secondaryRequisitionID = reader.GetAttribute("secondaryRequisitionID");
                    this.orderingSystemType = reader.GetAttribute("orderingSystemType");
                    this.orderingSystemRequisitionId = reader.GetAttribute("orderingSystemRequisitionId");
                }

                //practice
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "practice") {
                    this.practiceLIMSID = reader.GetAttribute("practiceLIMSID");
                    this.practiceName = reader.GetAttribute("practiceName");

                    //practiceAddress
                    this.readPracticeData("//labReport/labResults/practice/practiceAddress");

                    //practicePhone
                    this.readPracticePhoneData("//labReport/labResults/practice/practicePhone");
                }
                //accession
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "accession") {
                    this.accessionCode = reader.GetAttribute("accessionCode");
                    this.accessionOrderDate = reader.GetAttribute("accessionOrderDate");

                    //accession data
                    this.readAccessionData("//labReport/labResults/accession");
                }
                //patient
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "patient") {
                    this.patientName = reader.GetAttribute("patientName");
                    this.patientReferenceNumber = reader.GetAttribute("patientReferenceNumber");

                    //patientinformation
                    this.readPatientInformationData("//labReport/labResults/accession/patient/patientInformation");
                }

                //specimen
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "specimen") {
                    // The requisition order comment is read here, on the specimen element, so a
                    // file without specimen leaves requisitionOrderComment empty even when the
                    // comment is present.
                    this.specimenCollectionDate = reader.GetAttribute("specimenCollectionDate");

                    // specimen data
                    this.readSpecimenData("//labReport/labResults/specimen");

                    //requisitionOrderComment
                    readrequisitionOrderCommentData("//labReport/labResults/requisitionOrderComment");
                }
                //patientresults
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "patientResults") {

                    // patient results
                    readPanelData("//labReport/labResults/accession/patient/patientResults/panel");
                }
            }//end while
            // XmlReader.Create leaves CloseInput false, so disposing the reader does not close fs;
            // the second call releases the file.
            reader.Dispose();
            fs.Dispose();
        }

        /// <summary>
        /// Reads the address of the first practiceAddress match. Nothing is read unless that
        /// element has more than one child node, so an address with just one child element is
        /// ignored; each streetAddress line is appended with a trailing space, e.g. lines A and B
        /// give "A B ".
        /// </summary>
        private void readPracticeData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);
            int count = 0;
            try {
                // With no match, reading nodes[0].ChildNodes throws and the catch leaves count at
                // 0, so nothing is read.
                count = nodes[0].ChildNodes.Count;
            }
            catch (Exception e) {
            }
            if (count > 1) {
                for (int i = 0; i < count; i++) {
                    try {
                        if (nodes[0].ChildNodes[i].LocalName == "streetAddress")
                            this.streetAddress += nodes[0].ChildNodes[i].InnerText + " ";
                    }
                    catch (Exception ee) {
                    }
                    // city, stateProvinceCode and postalCode are replaced, not appended, so the
                    // last of each wins.
                    if (nodes[0].ChildNodes[i].LocalName == "city")
                        this.city = nodes[0].ChildNodes[i].InnerText;
                    if (nodes[0].ChildNodes[i].LocalName == "stateProvinceCode")
                        this.stateProvinceCode = nodes[0].ChildNodes[i].InnerText;
                    if (nodes[0].ChildNodes[i].LocalName == "postalCode")
                        this.postalCode = nodes[0].ChildNodes[i].InnerText;
                }//end for
            }//end if
        }//end readPracticeData


        /// <summary>
        /// Reads one phone for each practicePhone match, with that element's own attributes and
        /// text; a missing attribute throws and aborts the load.
        /// </summary>
        private void readPracticePhoneData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);
            int count = 0;
            try {
                count = nodes.Count;
            }
            catch (Exception e) {
            }
            if (count > 0) {
                for (int i = 0; i < count; i++) { //loop setting for practicePhone
                    Phone phone = new Phone();
                    phone.phoneName = nodes[i].Attributes["phoneName"].Value;
                    phone.phoneType = nodes[i].Attributes["phoneType"].Value;
                    // The phone number is the element's whole inner text, including text of any
                    // child elements.
                    phone.phoneNumber = nodes[i].InnerText;
                    // Each practice element event reruns this query, so a file with two practice
                    // elements lists every phone twice.
                    phones.Add(phone);
                }
            }
        }//end readPracticePhoneData


        /// <summary>
        /// Reads status, status code and comment from the first accession match, and only when that
        /// element has more than one child node.
        /// </summary>
        private void readAccessionData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);
            int count = 0;
            try {
                count = nodes[0].ChildNodes.Count;
            }
            catch (Exception e) {
            }
            if (count > 1) {
                for (int i = 0; i < count; i++) {
                    if (nodes[0].ChildNodes[i].LocalName == "accessionStatus") {
                        this.accessionStatus = nodes[0].ChildNodes[i].InnerText;
                        var attributes = nodes[0].ChildNodes[i].Attributes;
                        // Attributes is checked by count, so accessionStatus with no attribute
                        // leaves the status code empty instead of throwing.
                        if (attributes.Count > 0) {
                            this.accessionStatusCode = attributes[0].Value;
                        }
                    }
                    if (nodes[0].ChildNodes[i].LocalName == "accessionComment")
                        this.accessionComment = nodes[0].ChildNodes[i].InnerText;


                }//end for
            }//end if
        }//end read accession data


        /// <summary>
        /// Reads from the first patientInformation match, only when it has more than one child
        /// node; each known child name sets its own field and later duplicates overwrite earlier
        /// ones.
        /// </summary>
        private void readPatientInformationData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);
            int count = 0;
            try {
                count = nodes[0].ChildNodes.Count;
            }
            catch (Exception e) {
            }
            if (count > 1) {
                for (int i = 0; i < count; i++) {
                    if (nodes[0].ChildNodes[i].LocalName == "animalGroup") {
                        this.animalGroup = nodes[0].ChildNodes[i].InnerText;
                    }
                    if (nodes[0].ChildNodes[i].LocalName == "breed") {
                        this.breed = nodes[0].ChildNodes[i].InnerText;
                    }
                    if (nodes[0].ChildNodes[i].LocalName == "reproductiveCategory") {
                        this.reproductiveCategory = nodes[0].ChildNodes[i].InnerText;
                        var attributes = nodes[0].ChildNodes[i].Attributes;
                        if (attributes.Count > 0) {
                            this.reproductiveCategoryCode = attributes[0].Value;
                        }
                    }
                    if (nodes[0].ChildNodes[i].LocalName == "client") {
                        var attributes = nodes[0].ChildNodes[i].Attributes;
                        // The client's first attribute, whatever its name, becomes lastName.
                        if (attributes.Count > 0) {
                            this.lastName = attributes[0].Value;
                        }
                    }
                    if (nodes[0].ChildNodes[i].LocalName == "age") {
                        var attributes = nodes[0].ChildNodes[i].Attributes;
                        // With a single attribute on age, both fields stay empty rather than
                        // taking only the unit.
                        if (attributes.Count > 1) {
                            this.ageUOM = attributes[0].Value;
                            this.birthDate = attributes[1].Value;
                        }
                    }
                }//end for
            }//end if
        }//end read patient data

        /// <summary>
        /// Reads specimenHandler from the first specimen match; unlike the other readers a single
        /// child suffices, and the last specimenHandler wins.
        /// </summary>
        private void readSpecimenData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);
            int count = 0;
            try {
                count = nodes[0].ChildNodes.Count;
            }
            catch (Exception e) {
            }
            if (count > 0) {
                for (int i = 0; i < count; i++) {
                    if (nodes[0].ChildNodes[i].LocalName == "specimenHandler")
                        this.specimenHandler = nodes[0].ChildNodes[i].InnerText;
                }//end for
            }//end if
        }//end readSpecimant data

        private void readrequisitionOrderCommentData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);
            int count = 0;
            try {
                count = nodes[0].ChildNodes.Count;
            }
            catch (Exception e) {
            }
            if (count > 0) {
                for (int i = 0; i < count; i++) {
                    // This checks the matched node's own name, which the XPath already fixes, so
                    // every child overwrites the field and the last child's inner text wins; a
                    // plain comment has one text child and gives its text.
                    if (nodes[0].Name == "requisitionOrderComment")
                        this.requisitionOrderComment = nodes[0].ChildNodes[i].InnerText;
                }//end for
            }//end if
        }//end readrequisitionOrderCommentData

        /// <summary>
        /// Builds one Panel per panel element directly under patientResults, anywhere in the file,
        /// and appends them to panels. Each child of a panel is handled by name: tags contributes
        /// tag texts, a nested panel is skipped here and read afterwards by readNestedPanelsData,
        /// and any other child node becomes one Test filled from its own children by local name.
        /// Each patientResults element reruns the query and appends the same panels again.
        /// </summary>
        private void readPanelData(string node) {
            XmlNodeList nodes = doc.SelectNodes(node);

            int count = 0;
            try {
                count = nodes.Count;
            }
            catch (Exception e) {
            }

            if (count > 0) {
                for (int j = 0; j < count; j++) {//j is panels in list
                    // A new Panel per match, so panels with the same code stay separate entries in
                    // the list.
                    Panel pan = new Panel();

                    // A panel missing panelCode or panelName throws here, outside any try, and the
                    // exception leaves the constructor.
                    pan.panelCode = nodes[j].Attributes["panelCode"].Value;
                    pan.panelName = nodes[j].Attributes["panelName"].Value;

                    // Every child but tags and nested panel elements becomes a Test.
                    for (int i = 0; i < nodes[j].ChildNodes.Count; i++) {
                        //Test
                        Test test = new Test();


                        // The loop runs once per grandchild, so a test element with no children
                        // never enters it: it is still added as a Test, but its testCode and
                        // testName stay empty.
                        int k = 0; //child node changing
                        {
                            while (k < nodes[j].ChildNodes[i].ChildNodes.Count) {
                                // A missing testCode or testName is left empty.
                                try {
                                    // The try covers each grandchild separately, so an exception
                                    // skips only that grandchild and the loop moves on.
                                    if (nodes[j].ChildNodes[i].Name == "tags") {
                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "tag") {
                                            pan.tags.Add(nodes[j].ChildNodes[i].ChildNodes[k].InnerText);
                                        }

                                    }
                                    else {
                                        // Code and name are reread for every grandchild; the
                                        // values are the same each time.
                                        test.testCode = nodes[j].ChildNodes[i].Attributes["testCode"]?.Value ?? "";
                                        test.testName = nodes[j].ChildNodes[i].Attributes["testName"]?.Value ?? "";

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testStatus") {
                                            test.testStatus = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResultAbnormal") {
                                            test.testResultAbnormal = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResultReleasedByInitials") {
                                            test.testResultReleasedByInitials = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResultUOM") {
                                            test.testResultUOM = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testLowRange") {
                                            test.testLowRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testHighRange") {
                                            test.testHighRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testExtremeHighRange") {
                                            test.testExtremeHighRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testExtremeLowRange") {
                                            test.testExtremeLowRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }

                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testWorklist") {
                                            test.testWorklist = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }
                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testNote") {
                                            test.testNote = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }
                                        if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResult") {
                                            test.testResult = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                        }
                                    }//end else


                                }
                                catch (Exception ee) {
                                }
                                k++;
                            }//end while
                        }
                        // Children named tags or panel are not tests; any other child node,
                        // including a comment, becomes one.
                        if (nodes[j].ChildNodes[i].Name != "tags" && nodes[j].ChildNodes[i].Name != "panel")
                            pan.tests.Add(test); //pan.test is list of tests belonging that panel
                    }

                    try {
                        // Nested panels are found by the parent's panelCode, so two top-level
                        // panels sharing a code both get the nested panels of each; a code
                        // containing an apostrophe makes the XPath invalid, and the catch leaves
                        // pan.panels empty.
                        pan.panels = this.readNestedPanelsData("//labReport/labResults/accession/patient/patientResults/panel[@panelCode='" + pan.panelCode+"']/panel");
                    }
                    catch (Exception ee) {
                    }
                    
                    // Appended after its nested panels are attached, so each list entry is
                    // complete when added.
                    panels.Add(pan);
                }//end for
            }
        }

        /// <summary>
        /// Same as the test reading above, but without a try; tags and deeper panels are skipped,
        /// as nested panels are sent without them.
        /// </summary>
        private List<Panel> readNestedPanelsData(string node) {
            List<Panel> panels = new List<Panel>();
            // Queried fresh for each parent panel with an XPath built from its panelCode.
            XmlNodeList nodes = doc.SelectNodes(node);

            int count = 0;
            try {
                count = nodes.Count;
            }
            catch (Exception e) {
            }

            if (count > 0) {
                for (int j = 0; j < count; j++) {//j is panels in list
                    Panel pan = new Panel();

                    // A missing attribute throws out of this method, and readPanelData's catch
                    // then leaves the parent with no nested panels at all, not just without this
                    // one.
                    pan.panelCode = nodes[j].Attributes["panelCode"].Value;
                    pan.panelName = nodes[j].Attributes["panelName"].Value;

                    for (int i = 0; i < nodes[j].ChildNodes.Count; i++) {
                        if (nodes[j].ChildNodes[i].Name == "tags" || nodes[j].ChildNodes[i].Name == "panel")
                            continue;
                        //Test
                        Test test = new Test();

                        {
                            // As in readPanelData, a test element with no children gets no code or
                            // name but is still added.
                            for (int k = 0; k < nodes[j].ChildNodes[i].ChildNodes.Count; k++) {
                                test.testCode = nodes[j].ChildNodes[i].Attributes["testCode"]?.Value ?? "";
                                test.testName = nodes[j].ChildNodes[i].Attributes["testName"]?.Value ?? "";

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testStatus") {
                                    test.testStatus = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResultAbnormal") {
                                    test.testResultAbnormal = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResultReleasedByInitials") {
                                    test.testResultReleasedByInitials = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResultUOM") {
                                    test.testResultUOM = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testLowRange") {
                                    test.testLowRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testHighRange") {
                                    test.testHighRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testExtremeHighRange") {
                                    test.testExtremeHighRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testExtremeLowRange") {
                                    test.testExtremeLowRange = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }

                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testWorklist") {
                                    test.testWorklist = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }
                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testNote") {
                                    test.testNote = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }
                                if (nodes[j].ChildNodes[i].ChildNodes[k].LocalName == "testResult") {
                                    test.testResult = nodes[j].ChildNodes[i].ChildNodes[k].InnerText;
                                }
                            }//end for
                        }
                        pan.tests.Add(test); //pan.test is list of tests belonging that panel
                    }
                    panels.Add(pan);
                }//end for
            }
            // Returns an empty list, never null, when nothing matches.
            return panels;
        }
    }//end class
}//end namespace
