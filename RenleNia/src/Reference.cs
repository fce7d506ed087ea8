namespace RenleNia {
    using System;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public delegate void getFirstInLineCompletedEventHandler(object sender, getFirstInLineCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public delegate void sendResultCompletedEventHandler(object sender, sendResultCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    public delegate void sendReferencelabResultCompletedEventHandler(object sender, sendReferencelabResultCompletedEventArgs e);

    /// <remarks/>
    public class LorberexCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal LorberexCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The call's return value: isEmpty for getFirstInLine, status for the sends.
        /// </summary>
        public int Result { get { return ((int)(this.value(0))); } }

        /// <summary>
        /// The index-th value of the answer, in the order that the synchronous call reads it.
        /// </summary>
        protected object value(int index)
        {
            this.RaiseExceptionIfNecessary();
            return this.results[index];
        }
    }

    /// <remarks/>
    public class getFirstInLineCompletedEventArgs : LorberexCompletedEventArgs
    {
        internal getFirstInLineCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }

        public string unitId { get { return ((string)(this.value(1))); } }
        public string messageSubtype { get { return ((string)(this.value(2))); } }
        public string requisitionNumber { get { return ((string)(this.value(3))); } }
        public string clientId { get { return ((string)(this.value(4))); } }
        public string clientFirstname { get { return ((string)(this.value(5))); } }
        public string clientLastname { get { return ((string)(this.value(6))); } }
        public string patientId { get { return ((string)(this.value(7))); } }
        public string patientSpecies { get { return ((string)(this.value(8))); } }
        public string patientGender { get { return ((string)(this.value(9))); } }
        public string patientName { get { return ((string)(this.value(10))); } }
        public string patientBreed { get { return ((string)(this.value(11))); } }
        public string patientBirthdate { get { return ((string)(this.value(12))); } }
        public string patientWeightunit { get { return ((string)(this.value(13))); } }
        public string patientWeight { get { return ((string)(this.value(14))); } }
        public string doctorFirstname { get { return ((string)(this.value(15))); } }
        public string doctorLastname { get { return ((string)(this.value(16))); } }
        public string[] services { get { return ((string[])(this.value(17))); } }
    }

    /// <remarks/>
    public class sendResultCompletedEventArgs : LorberexCompletedEventArgs
    {
        internal sendResultCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public string message { get { return ((string)(this.value(1))); } }
    }

    /// <remarks/>
    public class sendReferencelabResultCompletedEventArgs : LorberexCompletedEventArgs
    {
        internal sendReferencelabResultCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public string message { get { return ((string)(this.value(1))); } }
    }

    /// <remarks/>
    public interface ILorberexService
    {
        /// <remarks/>
        int getFirstInLine(string password, ref System.String unitId, out System.String messageSubtype, out System.String requisitionNumber, out System.String clientId, out System.String clientFirstname, out System.String clientLastname, out System.String patientId, out System.String patientSpecies, out System.String patientGender, out System.String patientName, out System.String patientBreed, out System.String patientBirthdate, out System.String patientWeightunit, out System.String patientWeight, out System.String doctorFirstname, out System.String doctorLastname, out System.String[] services) ;
    }

    /// <remarks/>
    public interface ILorberexInputService
    {
        /// <remarks/>
        int sendResult(string password, string unitId, string requisitionNumber, string instrument, string diagnosticSetId, string diagnosticRunTime, string clientFirstName, string clientLastName, string clientId, string patientId, string patientSpecies, string patientName, string patientGender, string patientBreed, string patientBirthDate, string patientWeightUnit, string patientWeight, string doctorFirstName, string doctorLastName, string instrumentNote, string pdfImage, singleResult[] results, out string message);
        
        /// <remarks/>
        int sendReferencelabResult(string password, string clientLastName, singlePanel[] panel, string labReportdownloadDate, string labReportVersion, string vendorCode, string vendorName, string practiceRequisitionID, string requisitionID, string requisitionStaffName, string secondaryRequisitionId, string orderingSystemType, string orderingSystemRequisitionID, string practiceLIMSID, string practiceName, string practiceStreetAddress, string practiceCity, string practiceStateProvinceCode, string practicePostalCode, singlePracticePhone[] practicePhones, string accessionCode, string accessionOrderDate, string accessionStatus, string accessionStatusCode, string accessionComment, string patientName, string patientReferenceNumber, string patientAnimalGroup, string patientBreed, string reproductiveCategory, string patientReproductiveCategoryStatus, string patientReproductiveCategoryCode, string age, string patientAgeUOM, string patientBirthDate, string specimen, string specimenCollectionDate, string specimenHandler, string requisitionOrderComment, string pdfImage, out string message);
    }
}
