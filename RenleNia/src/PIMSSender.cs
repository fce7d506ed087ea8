/*
 * Turns parsed result files into the argument types of LorberexInputService and submits them to
 * the URL given at construction. sendReferenceLabResultsToPIMS takes a
 * ReferenceLabsResultXMLReader and converts its panels, plus one level of nested panels, and its
 * phones into arrays; sendToPIMS takes a ResultXMLReader and converts its resultsList. Each send
 * builds a new service object, passes the stored password, and returns the service's output text,
 * prefixed with "Send failed: " whenever the return code is not 1.
 */
using System;

namespace RenleNia {
    class PIMSSender {
        private string passWD = "";
        private string url = "";
        private string clinicUnitId = "";

        /// <summary>
        /// Only stores the endpoint, password and unit id used by later sends; nothing is contacted
        /// here.
        /// </summary>
        public PIMSSender(string _url, string _passwd, string unitID, bool temp) {
            this.passWD = _passwd;
            this.url = _url;
            this.clinicUnitId = unitID;
        }
        /// <summary>
        /// Sends one reference-lab report. Exceptions from building the arrays or from the service
        /// call are not caught here and reach the caller.
        /// </summary>
        public string sendReferenceLabResultsToPIMS(ReferenceLabsResultXMLReader result, string attachment) {

            LorberexInputService iis = new LorberexInputService();
            iis.Url = this.url;
            singlePanel[] allSingleResults = this.singlePanelFormer(result);
            // Phones are copied field by field into an array of the same length, in list order; an
            // empty list gives an empty array.
            singlePracticePhone[] allPhones = new singlePracticePhone[result.phones.Count];
            for (int i = 0; i < result.phones.Count; i++) {
                singlePracticePhone sph = new singlePracticePhone();
                sph.phoneName = result.phones[i].phoneName;
                sph.phoneNumber = result.phones[i].phoneNumber;
                sph.phoneType = result.phones[i].phoneType;
                allPhones[i] = sph;
            }
            string output = "";
            
            // Arguments are positional and almost all strings, so a change in the service's
            // parameter order would still compile and shift fields without any error; keep this
            // list in step with that signature.
            int returnCode = iis.sendReferencelabResult(this.passWD,
                result.lastName,
                allSingleResults,/*array of result (tags and mixed panels and tests)*/
                result.labreportDownloaddate,
                result.labreportVersion,
                result.vendorCode,
                result.vendorName,
                result.practiceRequisitionID,
                result.requisitionID,
                result.requisitionStaffName,
                result.secondaryRequisitionID,
                result.orderingSystemType,
                result.orderingSystemRequisitionId,
                result.practiceLIMSID,
                result.practiceName,
                result.streetAddress,
                result.city,
                result.stateProvinceCode,
                result.postalCode,
                allPhones,
                result.accessionCode,
                result.accessionOrderDate,
                result.accessionStatus,
                result.accessionStatusCode,
                result.accessionComment,
                result.patientName,
                result.patientReferenceNumber,
                result.animalGroup,
                result.breed,/*breed*/
                result.reproductiveCategory,
                result.reproductiveCategoryCode,
                result.reproductiveCategoryCode,
                "",
                result.ageUOM,
                result.birthDate,
                "",
                result.specimenCollectionDate,
                result.specimenHandler,
                result.requisitionOrderComment,
                attachment,
                out output
                );
            // Only return code 1 counts as success; the output text is returned either way, so a
            // failure message keeps the service's own explanation.
            if (returnCode == 1) return output;
            else return ("Send failed: " + output);
        }


        /// <summary>
        /// Sends one instrument result, adding the unit id from the constructor to the fields read
        /// from the file.
        /// </summary>
        public string sendToPIMS(ResultXMLReader result, string attachment) {
            LorberexInputService iis = new LorberexInputService();
            iis.Url = this.url;
            singleResult[] allSingleResults = this.singleResultsFormer(result);

            string returnValue = "";
            // remove weird patient data
            if (result.patient_birth_dt.Contains("1970")) result.patient_birth_dt = "";


            // The birth-date blanking above changes the reader object passed in, so the caller
            // also sees the cleared value; any birth date text containing 1970 anywhere is sent
            // empty.
            int returnCode = iis.sendResult(
                this.passWD,
             this.clinicUnitId,
             result.requisition_number,
             result.instrument,
             result.diagnostic_set_id,
             result.run_dt,
             result.first_name,
             result.last_name,
             result.client_id,
             result.patient_id,
             result.patient_species,
             result.patient_name,
             result.patient_gender,
             result.patient_breed,
             result.patient_birth_dt,
             result.patient_weight_unit,
             result.patient_weight,
             result.doctor_first_name,
             result.doctor_last_name,
             result.instrument_note,
             attachment,
             allSingleResults,
             out returnValue);
            // Same convention as the reference-lab send: code 1 returns the text as is.
            if (returnCode == 1) return returnValue;
            else return ("Send failed: " + returnValue);
        }


        /// <summary>
        /// Converts the direct child panels of one panel into singlePanel objects whose tag is
        /// empty and whose own Panel is left unassigned, so only one level of nesting reaches the
        /// service.
        /// </summary>
        private singlePanel[] singleNestedPanelFormer(Panel panel) {
            System.Collections.Generic.List<singlePanel> panels = new System.Collections.Generic.List<singlePanel>();

            foreach(Panel pan in panel.panels) {
                singlePanel sp = new singlePanel();
                sp.panelCode = pan.panelCode;
                sp.panelName = pan.panelName;
                sp.tag = "";
                // The array is sized from pan.tests before the loop and the list gains exactly one
                // entry per test, so the copy below fills every slot.
                singleTest[] iisTests = new singleTest[pan.tests.Count];
                System.Collections.Generic.List<singleTest> tests = new System.Collections.Generic.List<singleTest>();
                foreach(Test test in pan.tests) {
                    singleTest st = new singleTest();
                    st.tag = "";
                    st.testCode = test.testCode;
                    st.testExtremeHighRange = test.testExtremeHighRange;
                    st.testExtremeLowRange = test.testExtremeLowRange;
                    st.testHighRange = test.testHighRange;
                    st.testLowRange = test.testLowRange;
                    st.testName = test.testName;
                    st.testNote = test.testNote;
                    st.testResult = test.testResult;
                    st.testResultAbnormal = test.testResultAbnormal;
                    st.testResultAbnormalCode = test.testResultAbnormalCode;
                    // The release date is always sent empty; it is not read from the Test.
                    st.testResultReleaseDate = "";
                    st.testResultReleasedByInitials = test.testResultReleasedByInitials;
                    st.testResultUOM = test.testResultUOM;
                    st.testStatus = test.testStatus;
                    st.testStatusCode = test.testStatusCode;
                    st.testWorklist = test.testWorklist;

                    tests.Add(st);
                }
                for (int i = 0; i < tests.Count; i++) {
                    iisTests[i] = tests[i];
                }

                sp.Test = iisTests;

                panels.Add(sp);
            }
            // The service takes arrays, so the list is copied; with no nested panels this returns
            // an empty array rather than null.
            singlePanel[] result = new singlePanel[panels.Count];
            for (int i = 0; i < panels.Count; i++) {
                result[i] = panels[i];
            }
            return result;
        }

        /// <summary>
        /// Converts the reader's top-level panels, their tests and their direct nested panels into
        /// the singlePanel tree the service expects.
        /// </summary>
        private singlePanel[] singlePanelFormer(ReferenceLabsResultXMLReader result) {
            System.Collections.Generic.List<singlePanel> panels = new System.Collections.Generic.List<singlePanel>();
          
            foreach (Panel pan in result.panels) {
                singlePanel sp = new singlePanel();
                sp.panelCode = pan.panelCode;
                sp.panelName = pan.panelName;

                string tags = "";
                // Tags are joined with a trailing bar, e.g. tags A and B give "A|B|"; a panel with
                // no tags gets an empty string.
                for (int i = 0; i < pan.tags.Count; i++) {
                    tags = tags + pan.tags[i] + "|";
                }
                sp.tag = tags;

                singleTest[] iisTests = new singleTest[pan.tests.Count];
                System.Collections.Generic.List<singleTest> tests = new System.Collections.Generic.List<singleTest>();

                foreach (Test test in pan.tests) {
                    singleTest st = new singleTest();
                    st.tag = "";
                    st.testCode = test.testCode;
                    st.testExtremeHighRange = test.testExtremeHighRange;
                    st.testExtremeLowRange = test.testExtremeLowRange;
                    st.testHighRange = test.testHighRange;
                    st.testLowRange = test.testLowRange;
                    st.testName = test.testName;
                    st.testNote = test.testNote;
                    st.testResult = test.testResult;
                    st.testResultAbnormal = test.testResultAbnormal;
                    st.testResultAbnormalCode = test.testResultAbnormalCode;
                    st.testResultReleaseDate = "";
                    st.testResultReleasedByInitials = test.testResultReleasedByInitials;
                    st.testResultUOM = test.testResultUOM;
                    st.testStatus = test.testStatus;
                    st.testStatusCode = test.testStatusCode;
                    st.testWorklist = test.testWorklist;

                    tests.Add(st);
                }
                for (int i = 0; i < tests.Count; i++) {
                    iisTests[i] = tests[i];
                }

                sp.Test = iisTests;
                // Nested panels come from pan.panels, which the reader filled by looking up this
                // panel's code.
                sp.Panel = this.singleNestedPanelFormer(pan);

                panels.Add(sp);
            }
            singlePanel[] allPanels = new singlePanel[panels.Count];
            for (int i = 0; i < panels.Count; i++) {
                allPanels[i] = panels[i];
            }
            return allPanels;
        }

        /// <summary>
        /// Maps each Result to a singleResult in list order: assay_name becomes resultType,
        /// value_uom_cd becomes unit, and the four range bounds pass through unchanged as strings.
        /// </summary>
        private singleResult[] singleResultsFormer(ResultXMLReader result) {
            System.Collections.Generic.List<singleResult> returnList = new System.Collections.Generic.List<singleResult>();
            foreach (Result res in result.resultsList) {
                singleResult iisResult = new singleResult();
                iisResult.criticalHighThreshold = res.critical_high;
                iisResult.criticalLowThreshold = res.critical_low;
                iisResult.highestValue = res.high;
                iisResult.lowestValue = res.low;
                iisResult.qualifier = res.qualifier;
                iisResult.resultType = res.assay_name;
                iisResult.unit = res.value_uom_cd;
                iisResult.value = res.value;
                returnList.Add(iisResult);
            }
            singleResult[] allResults = new singleResult[returnList.Count];
            for (int i = 0; i < returnList.Count; i++) {
                allResults[i] = returnList[i];
            }
            return allResults;
        }

    }
}
