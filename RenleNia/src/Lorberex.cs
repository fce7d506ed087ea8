namespace RenleNia
{
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LorberexBinding", Namespace="urn:Lorberex")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(singlePracticePhone))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(singleTest))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(singlePanel))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(singleResult))]
    public class LorberexInputService : System.Web.Services.Protocols.SoapHttpClientProtocol, ILorberexInputService {
        
        private System.Threading.SendOrPostCallback sendResultOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendReferencelabResultOperationCompleted;

        public LorberexInputService() {
            this.Url = "https://results.example/service/soapInput.php";
        }
        
        public event sendResultCompletedEventHandler sendResultCompleted;

        public event sendReferencelabResultCompletedEventHandler sendReferencelabResultCompleted;

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:Lorberex#sendResult", RequestNamespace="urn:Lorberex", ResponseNamespace="urn:Lorberex")]
        [return: System.Xml.Serialization.SoapElementAttribute("status")]
        public int sendResult(string password, string unitId, string requisitionNumber, string instrument, string diagnosticSetId, string diagnosticRunTime, string clientFirstName, string clientLastName, string clientId, string patientId, string patientSpecies, string patientName, string patientGender, string patientBreed, string patientBirthDate, string patientWeightUnit, string patientWeight, string doctorFirstName, string doctorLastName, string instrumentNote, string pdfImage, singleResult[] results, out string message) {
            object[] results1 = this.Invoke("sendResult", new object[] {
                        password,
                        unitId,
                        requisitionNumber,
                        instrument,
                        diagnosticSetId,
                        diagnosticRunTime,
                        clientFirstName,
                        clientLastName,
                        clientId,
                        patientId,
                        patientSpecies,
                        patientName,
                        patientGender,
                        patientBreed,
                        patientBirthDate,
                        patientWeightUnit,
                        patientWeight,
                        doctorFirstName,
                        doctorLastName,
                        instrumentNote,
                        pdfImage,
                        results});
            message = ((string)(results1[1]));
            return ((int)(results1[0]));
        }
        
        public void sendResultAsync(string password, string unitId, string requisitionNumber, string instrument, string diagnosticSetId, string diagnosticRunTime, string clientFirstName, string clientLastName, string clientId, string patientId, string patientSpecies, string patientName, string patientGender, string patientBreed, string patientBirthDate, string patientWeightUnit, string patientWeight, string doctorFirstName, string doctorLastName, string instrumentNote, string pdfImage, singleResult[] results) {
            this.sendResultAsync(password, unitId, requisitionNumber, instrument, diagnosticSetId, diagnosticRunTime, clientFirstName, clientLastName, clientId, patientId, patientSpecies, patientName, patientGender, patientBreed, patientBirthDate, patientWeightUnit, patientWeight, doctorFirstName, doctorLastName, instrumentNote, pdfImage, results, null);
        }
        
        public void sendResultAsync(string password, string unitId, string requisitionNumber, string instrument, string diagnosticSetId, string diagnosticRunTime, string clientFirstName, string clientLastName, string clientId, string patientId, string patientSpecies, string patientName, string patientGender, string patientBreed, string patientBirthDate, string patientWeightUnit, string patientWeight, string doctorFirstName, string doctorLastName, string instrumentNote, string pdfImage, singleResult[] results, object userState) {
            if ((this.sendResultOperationCompleted == null)) {
                this.sendResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendResultOperationCompleted);
            }
            this.InvokeAsync("sendResult", new object[] {
                        password,
                        unitId,
                        requisitionNumber,
                        instrument,
                        diagnosticSetId,
                        diagnosticRunTime,
                        clientFirstName,
                        clientLastName,
                        clientId,
                        patientId,
                        patientSpecies,
                        patientName,
                        patientGender,
                        patientBreed,
                        patientBirthDate,
                        patientWeightUnit,
                        patientWeight,
                        doctorFirstName,
                        doctorLastName,
                        instrumentNote,
                        pdfImage,
                        results}, this.sendResultOperationCompleted, userState);
        }
        
        private void OnsendResultOperationCompleted(object arg) {
            if ((this.sendResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendResultCompleted(this, new sendResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:Lorberex#sendReferencelabResult", RequestNamespace="urn:Lorberex", ResponseNamespace="urn:Lorberex")]
        [return: System.Xml.Serialization.SoapElementAttribute("status")]
        public int sendReferencelabResult(string password, string clientLastName, singlePanel[] panel, string labReportdownloadDate, string labReportVersion, string vendorCode, string vendorName, string practiceRequisitionID, string requisitionID, string requisitionStaffName, string secondaryRequisitionId, string orderingSystemType, string orderingSystemRequisitionID, string practiceLIMSID, string practiceName, string practiceStreetAddress, string practiceCity, string practiceStateProvinceCode, string practicePostalCode, singlePracticePhone[] practicePhones, string accessionCode, string accessionOrderDate, string accessionStatus, string accessionStatusCode, string accessionComment, string patientName, string patientReferenceNumber, string patientAnimalGroup, string patientBreed, string reproductiveCategory, string patientReproductiveCategoryStatus, string patientReproductiveCategoryCode, string age, string patientAgeUOM, string patientBirthDate, string specimen, string specimenCollectionDate, string specimenHandler, string requisitionOrderComment, string pdfImage, out string message) {
            object[] results = this.Invoke("sendReferencelabResult", new object[] {
                        password,
                        clientLastName,
                        panel,
                        labReportdownloadDate,
                        labReportVersion,
                        vendorCode,
                        vendorName,
                        practiceRequisitionID,
                        requisitionID,
                        requisitionStaffName,
                        secondaryRequisitionId,
                        orderingSystemType,
                        orderingSystemRequisitionID,
                        practiceLIMSID,
                        practiceName,
                        practiceStreetAddress,
                        practiceCity,
                        practiceStateProvinceCode,
                        practicePostalCode,
                        practicePhones,
                        accessionCode,
                        accessionOrderDate,
                        accessionStatus,
                        accessionStatusCode,
                        accessionComment,
                        patientName,
                        patientReferenceNumber,
                        patientAnimalGroup,
                        patientBreed,
                        reproductiveCategory,
                        patientReproductiveCategoryStatus,
                        patientReproductiveCategoryCode,
                        age,
                        patientAgeUOM,
                        patientBirthDate,
                        specimen,
                        specimenCollectionDate,
                        specimenHandler,
                        requisitionOrderComment,
                        pdfImage});
            message = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void sendReferencelabResultAsync(string password, string clientLastName, singlePanel[] panel, string labReportdownloadDate, string labReportVersion, string vendorCode, string vendorName, string practiceRequisitionID, string requisitionID, string requisitionStaffName, string secondaryRequisitionId, string orderingSystemType, string orderingSystemRequisitionID, string practiceLIMSID, string practiceName, string practiceStreetAddress, string practiceCity, string practiceStateProvinceCode, string practicePostalCode, singlePracticePhone[] practicePhones, string accessionCode, string accessionOrderDate, string accessionStatus, string accessionStatusCode, string accessionComment, string patientName, string patientReferenceNumber, string patientAnimalGroup, string patientBreed, string reproductiveCategory, string patientReproductiveCategoryStatus, string patientReproductiveCategoryCode, string age, string patientAgeUOM, string patientBirthDate, string specimen, string specimenCollectionDate, string specimenHandler, string requisitionOrderComment, string pdfImage) {
            this.sendReferencelabResultAsync(password, clientLastName, panel, labReportdownloadDate, labReportVersion, vendorCode, vendorName, practiceRequisitionID, requisitionID, requisitionStaffName, secondaryRequisitionId, orderingSystemType, orderingSystemRequisitionID, practiceLIMSID, practiceName, practiceStreetAddress, practiceCity, practiceStateProvinceCode, practicePostalCode, practicePhones, accessionCode, accessionOrderDate, accessionStatus, accessionStatusCode, accessionComment, patientName, patientReferenceNumber, patientAnimalGroup, patientBreed, reproductiveCategory, patientReproductiveCategoryStatus, patientReproductiveCategoryCode, age, patientAgeUOM, patientBirthDate, specimen, specimenCollectionDate, specimenHandler, requisitionOrderComment, pdfImage, null);
        }
        
        public void sendReferencelabResultAsync(string password, string clientLastName, singlePanel[] panel, string labReportdownloadDate, string labReportVersion, string vendorCode, string vendorName, string practiceRequisitionID, string requisitionID, string requisitionStaffName, string secondaryRequisitionId, string orderingSystemType, string orderingSystemRequisitionID, string practiceLIMSID, string practiceName, string practiceStreetAddress, string practiceCity, string practiceStateProvinceCode, string practicePostalCode, singlePracticePhone[] practicePhones, string accessionCode, string accessionOrderDate, string accessionStatus, string accessionStatusCode, string accessionComment, string patientName, string patientReferenceNumber, string patientAnimalGroup, string patientBreed, string reproductiveCategory, string patientReproductiveCategoryStatus, string patientReproductiveCategoryCode, string age, string patientAgeUOM, string patientBirthDate, string specimen, string specimenCollectionDate, string specimenHandler, string requisitionOrderComment, string pdfImage, object userState) {
            if ((this.sendReferencelabResultOperationCompleted == null)) {
                this.sendReferencelabResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendReferencelabResultOperationCompleted);
            }
            this.InvokeAsync("sendReferencelabResult", new object[] {
                        password,
                        clientLastName,
                        panel,
                        labReportdownloadDate,
                        labReportVersion,
                        vendorCode,
                        vendorName,
                        practiceRequisitionID,
                        requisitionID,
                        requisitionStaffName,
                        secondaryRequisitionId,
                        orderingSystemType,
                        orderingSystemRequisitionID,
                        practiceLIMSID,
                        practiceName,
                        practiceStreetAddress,
                        practiceCity,
                        practiceStateProvinceCode,
                        practicePostalCode,
                        practicePhones,
                        accessionCode,
                        accessionOrderDate,
                        accessionStatus,
                        accessionStatusCode,
                        accessionComment,
                        patientName,
                        patientReferenceNumber,
                        patientAnimalGroup,
                        patientBreed,
                        reproductiveCategory,
                        patientReproductiveCategoryStatus,
                        patientReproductiveCategoryCode,
                        age,
                        patientAgeUOM,
                        patientBirthDate,
                        specimen,
                        specimenCollectionDate,
                        specimenHandler,
                        requisitionOrderComment,
                        pdfImage}, this.sendReferencelabResultOperationCompleted, userState);
        }
        
        private void OnsendReferencelabResultOperationCompleted(object arg) {
            if ((this.sendReferencelabResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendReferencelabResultCompleted(this, new sendReferencelabResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Lorberex")]
    public class singleResult {
        
        public string resultType;
        
        public string unit;
        
        public string value;
        
        public string qualifier;
        
        public string lowestValue;
        
        public string highestValue;
        
        public string criticalLowThreshold;
        
        public string criticalHighThreshold;
        
        public singleResult() {
        }
        
        public singleResult(string resultType, string unit, string value, string qualifier, string lowestValue, string highestValue, string criticalLowThreshold, string criticalHighThreshold) {
            this.resultType = resultType;
            this.unit = unit;
            this.value = value;
            this.qualifier = qualifier;
            this.lowestValue = lowestValue;
            this.highestValue = highestValue;
            this.criticalLowThreshold = criticalLowThreshold;
            this.criticalHighThreshold = criticalHighThreshold;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Lorberex")]
    public class singlePracticePhone {
        
        public string phoneNumber;
        
        public string phoneName;
        
        public string phoneType;
        
        public singlePracticePhone() {
        }
        
        public singlePracticePhone(string phoneNumber, string phoneName, string phoneType) {
            this.phoneNumber = phoneNumber;
            this.phoneName = phoneName;
            this.phoneType = phoneType;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Lorberex")]
    public class singleTest {
        
        public string testCode;
        
        public string testName;
        
        public string tag;
        
        public string testStatus;
        
        public string testStatusCode;
        
        public string testResultAbnormal;
        
        public string testResultAbnormalCode;
        
        public string testResultReleaseDate;
        
        public string testResultReleasedByInitials;
        
        public string testResult;
        
        public string testResultUOM;
        
        public string testLowRange;
        
        public string testHighRange;
        
        public string testExtremeLowRange;
        
        public string testExtremeHighRange;
        
        public string testWorklist;
        
        public string testNote;
        
        public singleTest() {
        }
        
        public singleTest(string testCode, string testName, string tag, string testStatus, string testStatusCode, string testResultAbnormal, string testResultAbnormalCode, string testResultReleaseDate, string testResultReleasedByInitials, string testResult, string testResultUOM, string testLowRange, string testHighRange, string testExtremeLowRange, string testExtremeHighRange, string testWorklist, string testNote) {
            this.testCode = testCode;
            this.testName = testName;
            this.tag = tag;
            this.testStatus = testStatus;
            this.testStatusCode = testStatusCode;
            this.testResultAbnormal = testResultAbnormal;
            this.testResultAbnormalCode = testResultAbnormalCode;
            this.testResultReleaseDate = testResultReleaseDate;
            this.testResultReleasedByInitials = testResultReleasedByInitials;
            this.testResult = testResult;
            this.testResultUOM = testResultUOM;
            this.testLowRange = testLowRange;
            this.testHighRange = testHighRange;
            this.testExtremeLowRange = testExtremeLowRange;
            this.testExtremeHighRange = testExtremeHighRange;
            this.testWorklist = testWorklist;
            this.testNote = testNote;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Lorberex")]
    public class singlePanel {
        
        public string panelCode;
        
        public singlePanel[] Panel;
        
        public string panelName;
        
        public string tag;
        
        public singleTest[] Test;
        
        public singlePanel() {
        }
        
        public singlePanel(string panelCode, singlePanel[] panel, string panelName, string tag, singleTest[] test) {
            this.panelCode = panelCode;
            this.Panel = panel;
            this.panelName = panelName;
            this.tag = tag;
            this.Test = test;
        }
    }
}
