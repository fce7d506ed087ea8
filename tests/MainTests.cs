/*
 * Drives Main end to end. Each test writes a settings.xml into its own temporary folder, builds
 * Main from it and calls runRound directly, with the shared Stub process answering at both service
 * URLs. Files placed in the result folders and JSON queued on the Stub are the input. Afterwards
 * the tests check request files, moved files, the log file and what the Stub recorded. Main
 * resolves the relative folder names in the settings against this folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenleNia;
using Xunit;

namespace Tests
{
    public class MainTests : IClassFixture<Stub>
    {
        private readonly Stub stub;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder, while one
        /// Stub serves them all.
        /// </summary>
        private readonly string folder = Temp.folder();

        public MainTests(Stub stub)
        {
            this.stub = stub;
            // Attachments are looked up here, so the folder exists even for tests that place no
            // file in it.
            Directory.CreateDirectory(Path.Combine(folder, "attachments"));
        }

        private Main newMain(string password, string outputUrl = null)
        {
            string settings = Path.Combine(folder, "settings.xml");
            // interval 3600 gives a timer period of 3,600,000 ms. The timer Main starts then does
            // not tick during a test, and only the explicit runRound calls do work.
            File.WriteAllText(settings, "<settings><setting><inputUrl>" + stub.Url + "soapInput</inputUrl><outputUrl>" + (outputUrl ?? stub.Url + "soapOutput") +
                "</outputUrl><password>" + password + "</password><unitId>7</unitId><requestFolder>requests</requestFolder><resultFolder>results</resultFolder>" +
                "<referenceLabFolder>referencelab</referenceLabFolder><attachmentFolder>attachments</attachmentFolder><logFile>log.txt</logFile><interval>3600</interval></setting></settings>");
            return new Main(settings);
        }

        /// <summary>
        /// Copies a data file into a subfolder of the test folder under the same name and returns
        /// its new path.
        /// </summary>
        private string drop(string sub, string data)
        {
            Directory.CreateDirectory(Path.Combine(folder, sub));
            string path = Path.Combine(folder, sub, data);
            File.Copy(Temp.data(data), path);
            return path;
        }

        private string log()
        {
            return File.ReadAllText(Path.Combine(folder, "log.txt"));
        }

        [Fact]
        public void queuedWorkRequestsBecomeRequestFiles()
        {
            // The ampersand in the name checks that it is escaped on writing and reads back as the
            // same text.
            stub.queue("{\"messageSubtype\":\"NEW\",\"requisitionNumber\":\"W1\",\"clientId\":\"C1\",\"clientFirstname\":\"Ann\",\"clientLastname\":\"Lee\",\"patientId\":\"P1\",\"patientSpecies\":\"Canine\",\"patientGender\":\"F\"," +
                "\"patientName\":\"Rex & Max\",\"patientBreed\":\"Labrador\",\"patientBirthdate\":\"2019-04-05\",\"patientWeightunit\":\"kg\",\"patientWeight\":\"12.5\",\"doctorFirstname\":\"Dan\",\"doctorLastname\":\"Vet\",\"services\":[\"CBC\",\"CHEM\"]}");
            // The second request has only a number and an empty birth date. After it,
            // readWorkRequests stops on the empty answer.
            stub.queue("{\"requisitionNumber\":\"W2\",\"patientBirthdate\":\"\"}");

            newMain(Stub.Password).runRound();

            // The files are sorted by name and expected with W1 first.
            string[] files = Directory.GetFiles(Path.Combine(folder, "requests"), "ICPrequest_*.xml").OrderBy(f => f).ToArray();
            Assert.Equal(2, files.Length);
            var first = new System.Xml.XmlDocument();
            first.Load(files[0]);
            Assert.Equal("NEW", first.DocumentElement.GetAttribute("message_sub_type"));
            Assert.Equal("W1", first.SelectSingleNode("//work_request/@requisition_number").Value);
            Assert.Equal("Lee", first.SelectSingleNode("//client/last_name").InnerText);
            Assert.Equal("Canine", first.SelectSingleNode("//patient/@patient_species").Value);
            Assert.Equal("Rex & Max", first.SelectSingleNode("//patient_name").InnerText);
            // "2019-04-05" is parsed with the invariant culture and written back as
            // month/day/year.
            Assert.Equal("04/05/2019", first.SelectSingleNode("//patient_birth_dt").InnerText);
            Assert.Equal("12.5", first.SelectSingleNode("//weight").InnerText);
            Assert.Equal("Vet", first.SelectSingleNode("//doctor/last_name").InnerText);
            Assert.Equal(new[] { "CBC", "CHEM" }, first.SelectNodes("//service_cd").Cast<System.Xml.XmlNode>().Select(n => n.InnerText));
            // An empty birth date keeps the unknown default, written as an empty element.
            Assert.Contains("<patient_birth_dt></patient_birth_dt>", File.ReadAllText(files[1]));
        }

        [Fact]
        public void analyserResultReachesServiceWithPdfAndMovesToSent()
        {
            string file = drop("results", "result_message.xml");
            // The test expects the attachment for diagnostic set DS100 under this name. The four
            // bytes written must arrive as the pdfImage value checked below.
            File.WriteAllBytes(Path.Combine(folder, "attachments", "report_DS100.pdf"), new byte[] { 37, 80, 68, 70 });

            newMain(Stub.Password).runRound();

            Dictionary<string, object> sent = stub.received("R100");
            Assert.Equal("7", sent["unitId"]);
            Assert.Equal("DS100", sent["diagnosticSetId"]);
            Assert.Equal("2021-03-04T14:05:09", sent["diagnosticRunTime"]);
            Assert.Equal("Ann", sent["clientFirstName"]);
            Assert.Equal("Rex", sent["patientName"]);
            Assert.Equal("Dan", sent["doctorFirstName"]);
            Assert.Equal("Lipemic sample", sent["instrumentNote"]);
            Assert.Equal("JVBERg==", sent["pdfImage"]);
            var results = ((object[])sent["results"]).Cast<Dictionary<string, object>>().ToArray();
            // The results keep the order they had in the file.
            Assert.Equal(new[] { "ALB", "GLU" }, results.Select(r => r["resultType"]));
            Assert.Equal("140", results[1]["highestValue"]);
            Assert.False(File.Exists(file));
            Assert.True(File.Exists(Path.Combine(folder, "results", "sent", "result_message.xml")));
            // A log line is the file name followed by the service's answer.
            Assert.Contains("result_message.xml: sendResult received for requisition R100", log());
        }

        [Fact]
        public void referenceLabResultReachesServiceWithPanelsTagsAndPhones()
        {
            string file = drop("referencelab", "referencelab.xml");
            // For reference lab results, the attachment is looked up by requisition id, here
            // REQ300.
            File.WriteAllBytes(Path.Combine(folder, "attachments", "REQ300.pdf"), new byte[] { 37, 80, 68, 70 });

            newMain(Stub.Password).runRound();

            Dictionary<string, object> sent = stub.received("REQ300");
            Assert.Equal("Lee", sent["clientLastName"]);
            // The trailing space here and the trailing bar in the tag below are part of the
            // expected values.
            Assert.Equal("Main St 1 ", sent["practiceStreetAddress"]);
            Assert.Equal("Final", sent["accessionStatus"]);
            Assert.Equal("F", sent["accessionStatusCode"]);
            Assert.Equal("Labrador", sent["patientBreed"]);
            Assert.Equal("Lab tech", sent["specimenHandler"]);
            Assert.Equal("Call owner", sent["requisitionOrderComment"]);
            Assert.Equal("JVBERg==", sent["pdfImage"]);
            var panel = (Dictionary<string, object>)((object[])sent["panel"])[0];
            Assert.Equal("CHEM", panel["panelCode"]);
            Assert.Equal("Routine|Fasting|", panel["tag"]);
            // Tags and nested panels are no tests, and a test without its code is still sent.
            var albumin = (Dictionary<string, object>)Assert.Single((object[])panel["Test"]);
            Assert.Equal("ALB 3.1 3.9", albumin["testCode"] + " " + albumin["testResult"] + " " + albumin["testHighRange"]);
            var nested = (Dictionary<string, object>)((object[])panel["Panel"])[0];
            Assert.Equal("LYTES", nested["panelCode"]);
            Assert.Equal(new[] { "NA 145", " 4.1" }, ((object[])nested["Test"]).Cast<Dictionary<string, object>>().Select(t => t["testCode"] + " " + t["testResult"]));
            var phones = ((object[])sent["practicePhones"]).Cast<Dictionary<string, object>>()
                .Select(p => p["phoneName"] + "/" + p["phoneType"] + "/" + p["phoneNumber"]);
            Assert.Equal(new[] { "Front desk/Voice/555-0101", "Fax/Fax/555-0102" }, phones);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void wrongPasswordLeavesFileUntilPasswordSettingIsChanged()
        {
            string file = drop("results", "result_flat.xml");
            Main main = newMain("wrong");

            // runRound reads the wrong password from settings.xml at its start.
            main.runRound();

            // The answer starts with "Send failed: ", so sendFolder leaves the file in place for
            // the next round.
            Assert.True(File.Exists(file));
            Assert.Contains("result_flat.xml: Send failed: Wrong password for requisition R200", log());
            Assert.Contains(main.logList.Items.Cast<string>(), row => row.Contains("Send failed: Wrong password"));

            // runRound reads every setting afresh, so the saved password takes effect on the next
            // call without a new Main.
            main.changeSetting("password", Stub.Password);
            Assert.Equal(Stub.Password, new Settings(Path.Combine(folder, "settings.xml")).getSetting("password"));
            main.runRound();

            Assert.False(File.Exists(file));
            Assert.Equal("Hemolysed", stub.received("R200")["instrumentNote"]);
        }

        [Fact]
        public void unknownSettingIsRefused()
        {
            Main main = newMain(Stub.Password);
            string before = File.ReadAllText(Path.Combine(folder, "settings.xml"));

            main.changeSetting("colour", "red");

            // The file is compared as text, so a refused name must leave it byte for byte as it
            // was.
            Assert.Equal(before, File.ReadAllText(Path.Combine(folder, "settings.xml")));
            Assert.Contains("Setting colour is not in settings.xml", log());
        }

        [Fact]
        public void failingServiceAndFileAreLoggedAndOtherFilesStillSent()
        {
            // An unclosed root element makes reading this file throw.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "results")).FullName, "broken.xml"), "<message>");
            string good = drop("results", "result_flat.xml");

            // outputUrl points at a loopback port the test expects to refuse connections. The work
            // request step then fails, while both result folders are still processed.
            newMain(Stub.Password, "http://127.0.0.1:1/soapOutput").runRound();

            Assert.Contains("Work requests: ", log());
            Assert.Contains("broken.xml: ", log());
            // The exception from broken.xml is caught for that file alone, so the file stays and
            // the good file is still sent and moved.
            Assert.True(File.Exists(Path.Combine(folder, "results", "broken.xml")));
            Assert.False(File.Exists(good));
        }
    }
}
