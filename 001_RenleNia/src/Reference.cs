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
