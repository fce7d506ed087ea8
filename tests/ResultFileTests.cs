/*
 * Reads the test data result files through ResultXMLReader, once in the nested message layout and
 * once in the flat layout, and compares every field. A third test feeds hand-written files with
 * gaps in both layouts. The last test changes an attribute through ResultXMLWriter and checks both
 * the returned string and the file, on success and on two kinds of failure.
 */
using System.IO;
using System.Linq;
using RenleNia;
using Xunit;

namespace Tests
{
    public class ResultFileTests
    {
        [Fact]
        public void messageLayoutIsRead()
        {
            ResultXMLReader result = new ResultXMLReader(Temp.data("result_message.xml"));

            Assert.Equal("R100", result.requisition_number);
            Assert.Equal("Analyser", result.instrument);
            Assert.Equal("DS100", result.diagnostic_set_id);
            Assert.Equal("2021-03-04T14:05:09", result.run_dt);
            Assert.Equal("C100 Ann Lee", result.client_id + " " + result.first_name + " " + result.last_name);
            Assert.Equal("P100 Canine F Rex Labrador 04/05/2019 kg 12.5", string.Join(" ", result.patient_id, result.patient_species, result.patient_gender, result.patient_name,
                result.patient_breed, result.patient_birth_dt, result.patient_weight_unit, result.patient_weight));
            Assert.Equal("Dan Vet", result.doctor_first_name + " " + result.doctor_last_name);
            Assert.Equal("Lipemic sample", result.instrument_note);
            // row joins eight fields in a fixed order, so one string covers a whole result.
            Assert.Equal(new[] { "ALB g/dL 3.1 N 1.0 2.2 3.9 5.0", "GLU mg/dL 160 H 40 70 140 400" }, result.resultsList.Select(row));
        }

        [Fact]
        public void flatLayoutIsRead()
        {
            ResultXMLReader result = new ResultXMLReader(Temp.data("result_flat.xml"));

            Assert.Equal("R200 Chemistry DS200 2021-03-04T14:05:09", string.Join(" ", result.requisition_number, result.instrument, result.diagnostic_set_id, result.run_dt));
            Assert.Equal("C200 Bo Ek", result.client_id + " " + result.first_name + " " + result.last_name);
            // The flat layout keeps "2018-01-02" as it stands, while the message layout test above
            // expects "04/05/2019".
            Assert.Equal("P200 Feline M Mio Siamese 2018-01-02 kg 4.2", string.Join(" ", result.patient_id, result.patient_species, result.patient_gender, result.patient_name,
                result.patient_breed, result.patient_birth_dt, result.patient_weight_unit, result.patient_weight));
            Assert.Equal("Eva Berg", result.doctor_first_name + " " + result.doctor_last_name);
            Assert.Equal("Hemolysed", result.instrument_note);
            Assert.Equal(new[] { "ALT U/L 55 N 5 10 100 300", "BUN mg/dL 40 H 2 7 27 90" }, result.resultsList.Select(row));
        }

        [Fact]
        public void missingAttributesAndChildrenLeaveFieldsEmpty()
        {
            string message = Path.Combine(Temp.folder(), "message.xml");
            // This message layout file has no weight_unit, and its first assay_result has no
            // assay_name.
            File.WriteAllText(message, "<message><body><result requisition_number=\"R1\"><patient><patient_name>Rex</patient_name><patient_weight><weight>12.5</weight></patient_weight></patient>" +
                "<results><assay_result><result_value>1</result_value></assay_result><assay_result assay_name=\"GLU\"><result_value>2</result_value></assay_result></results></result></body></message>");
            ResultXMLReader result = new ResultXMLReader(message);
            // The two spaces come from the missing weight unit, which concatenation turns into
            // nothing.
            Assert.Equal("Rex  12.5", result.patient_name + " " + result.patient_weight_unit + " " + result.patient_weight);
            // A missing assay name gives " 1", but the result is still kept.
            Assert.Equal(new[] { " 1", "GLU 2" }, result.resultsList.Select(r => r.assay_name + " " + r.value));

            string flat = Path.Combine(Temp.folder(), "flat.xml");
            File.WriteAllText(flat, "<results><requisition id=\"R2\"/><patient id=\"P2\" name=\"Mio\"/></results>");
            result = new ResultXMLReader(flat);
            // The trailing space is the empty birth date that readFlatLayout sets when birth_dt is
            // absent.
            Assert.Equal("P2 Mio ", string.Join(" ", result.patient_id, result.patient_name, result.patient_birth_dt));
        }

        private static string row(Result r)
        {
            // string.Join writes a null field as an empty string, so missing values show up as
            // doubled spaces.
            return string.Join(" ", r.assay_name, r.value_uom_cd, r.value, r.qualifier, r.critical_low, r.low, r.high, r.critical_high);
        }

        [Fact]
        public void editValueSetsAttributeOnResultElement()
        {
            string path = Path.Combine(Temp.folder(), "result.xml");
            File.Copy(Temp.data("result_message.xml"), path);

            // editValue reports success with the string "true", not a bool.
            Assert.Equal("true", new ResultXMLWriter(path).editValue("status", "sent"));
            var doc = new System.Xml.XmlDocument();
            doc.Load(path);
            Assert.Equal("sent", doc.SelectSingleNode("//message/body/result/@status").Value);

            // A value that can't be saved leaves the file as it was.
            string saved = File.ReadAllText(path);
            Assert.NotEqual("true", new ResultXMLWriter(path).editValue("status", "\uD800"));
            Assert.Equal(saved, File.ReadAllText(path));

            // For a missing file, the answer is text that names the file.
            string missing = new ResultXMLWriter(Path.Combine(Temp.folder(), "none.xml")).editValue("status", "sent");
            Assert.NotEqual("true", missing);
            Assert.Contains("none.xml", missing);
        }
    }
}
