using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.ComponentModel;
using System.Diagnostics;

namespace RenleNia
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "LorberexBinding", Namespace = "urn:Lorberex")]
    public class LorberexService : System.Web.Services.Protocols.SoapHttpClientProtocol, ILorberexService
    {

        private System.Threading.SendOrPostCallback getFirstInLineOperationCompleted;

        public LorberexService()
        {            
            this.Url = "https://results.example/service/soapOutput.php";
            
        }

        public event getFirstInLineCompletedEventHandler getFirstInLineCompleted;

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:Lorberex#getFirstInLine", RequestNamespace = "urn:Lorberex", ResponseNamespace = "urn:Lorberex")]
        [return: System.Xml.Serialization.SoapElementAttribute("isEmpty")]
        public int getFirstInLine(string password, ref string unitId, out string messageSubtype, out string requisitionNumber, out string clientId, out string clientFirstname, out string clientLastname, out string patientId, out string patientSpecies, out string patientGender, out string patientName, out string patientBreed, out string patientBirthdate, out string patientWeightunit, out string patientWeight, out string doctorFirstname, out string doctorLastname, out string[] services)
        {
            object[] results = this.Invoke("getFirstInLine", new object[] {
                        password,
                        unitId});
            unitId = ((string)(results[1]));
            messageSubtype = ((string)(results[2]));
            requisitionNumber = ((string)(results[3]));
            clientId = ((string)(results[4]));
            clientFirstname = ((string)(results[5]));
            clientLastname = ((string)(results[6]));
            patientId = ((string)(results[7]));
            patientSpecies = ((string)(results[8]));
            patientGender = ((string)(results[9]));
            patientName = ((string)(results[10]));
            patientBreed = ((string)(results[11]));
            patientBirthdate = ((string)(results[12]));
            patientWeightunit = ((string)(results[13]));
            patientWeight = ((string)(results[14]));
            doctorFirstname = ((string)(results[15]));
            doctorLastname = ((string)(results[16]));
            services = ((string[])(results[17]));
            return ((int)(results[0]));
        }

        public void getFirstInLineAsync(string password, string unitId)
        {
            this.getFirstInLineAsync(password, unitId, null);
        }

        public void getFirstInLineAsync(string password, string unitId, object userState)
        {
            if ((this.getFirstInLineOperationCompleted == null))
            {
                this.getFirstInLineOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFirstInLineOperationCompleted);
            }
            this.InvokeAsync("getFirstInLine", new object[] {
                        password,
                        unitId}, this.getFirstInLineOperationCompleted, userState);
        }

        private void OngetFirstInLineOperationCompleted(object arg)
        {
            if ((this.getFirstInLineCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFirstInLineCompleted(this, new getFirstInLineCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
}
