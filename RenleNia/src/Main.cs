using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace RenleNia
{
    /// <summary>
    /// The integration's window. Every interval seconds its timer runs one round: the practice
    /// system's work requests become request files for the analyser, and the analyser's and the
    /// reference lab's result files go back to the practice system. Folders and the log file in
    /// settings.xml are taken relative to the folder of settings.xml.
    /// </summary>
    class Main : Form
    {
        private static readonly string[] settingNames = { "inputUrl", "outputUrl", "password", "unitId", "requestFolder", "resultFolder", "referenceLabFolder", "attachmentFolder", "logFile", "interval" };

        private string baseFolder = "";
        private Settings settings;
        private Tools tools = new Tools();
        private Timer timer = new Timer();
        internal ListBox logList = new ListBox();
        private ComboBox settingName = new ComboBox();
        private TextBox settingValue = new TextBox();
        private Button saveButton = new Button();

        public Main() : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml"))
        {
        }

        public Main(string settingsPath)
        {
            baseFolder = Path.GetDirectoryName(Path.GetFullPath(settingsPath));
            settings = new Settings(settingsPath);

            this.Text = "Provet integration";
            this.ClientSize = new System.Drawing.Size(700, 400);
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.Height = 30;
            settingName.Items.AddRange(settingNames);
            settingValue.Width = 350;
            saveButton.Text = "Save";
            saveButton.Click += delegate { changeSetting(settingName.Text, settingValue.Text); };
            bar.Controls.AddRange(new Control[] { settingName, settingValue, saveButton });
            logList.Dock = DockStyle.Fill;
            this.Controls.Add(logList);
            this.Controls.Add(bar);

            timer.Interval = interval();
            timer.Tick += delegate
            {
                runRound();
                timer.Interval = interval();
            };
            timer.Start();
        }

        /// <summary>
        /// One round, as the timer runs it, with the settings as they are now. A flow or a file
        /// that fails is logged, and the rest still run.
        /// </summary>
        internal void runRound()
        {
            string password = settings.getSetting("password");
            string unitId = settings.getSetting("unitId");
            PIMSSender sender = new PIMSSender(settings.getSetting("inputUrl"), password, unitId, false);

            step("Work requests", delegate { readWorkRequests(password, unitId); });
            step("Analyser results", delegate
            {
                sendFolder("resultFolder", delegate (string file)
                {
                    ResultXMLReader result = new ResultXMLReader(file);
                    result.attachmentBase64 = tools.Serialize(tools.getAttachmentUrlDiagnosticSetID(result.diagnostic_set_id, folder("attachmentFolder")));
                    return sender.sendToPIMS(result, result.attachmentBase64);
                });
            });
            step("Reference lab results", delegate
            {
                sendFolder("referenceLabFolder", delegate (string file)
                {
                    ReferenceLabsResultXMLReader result = new ReferenceLabsResultXMLReader(file);
                    return sender.sendReferenceLabResultsToPIMS(result, tools.Serialize(tools.getAttachmentUrlDiagnosticSetID(result.requisitionID, folder("attachmentFolder"))));
                });
            });
        }

        /// <summary>
        /// Asks for work requests until the service answers isEmpty = 1, and writes each one into
        /// the request folder.
        /// </summary>
        private void readWorkRequests(string password, string unitId)
        {
            LorberexService service = new LorberexService();
            service.Url = settings.getSetting("outputUrl");
            string messageSubtype, requisitionNumber, clientId, clientFirstname, clientLastname, patientId, patientSpecies, patientGender, patientName, patientBreed, patientBirthdate, patientWeightunit, patientWeight, doctorFirstname, doctorLastname;
            string[] services;
            while (service.getFirstInLine(password, ref unitId, out messageSubtype, out requisitionNumber, out clientId, out clientFirstname, out clientLastname, out patientId, out patientSpecies, out patientGender, out patientName, out patientBreed, out patientBirthdate, out patientWeightunit, out patientWeight, out doctorFirstname, out doctorLastname, out services) != 1)
            {
                WorkRequest rq = new WorkRequest();
                rq.message_dt = DateTime.Now;
                rq.message_sub_type = messageSubtype;
                rq.requisition_number = requisitionNumber;
                rq.client_id = clientId;
                rq.client_first_name = clientFirstname;
                rq.client_last_name = clientLastname;
                rq.patient_id = patientId;
                rq.patient_species = patientSpecies;
                rq.patient_gender = patientGender;
                rq.patient_name = patientName;
                rq.patient_breed = patientBreed;
                // An empty or unreadable birth date keeps the 1970 default, which means unknown.
                DateTime birthDate;
                if (DateTime.TryParse(patientBirthdate, CultureInfo.InvariantCulture, DateTimeStyles.None, out birthDate))
                    rq.patient_birth_dt = birthDate;
                rq.patient_weight_unit = patientWeightunit;
                decimal.TryParse(patientWeight, NumberStyles.Number, CultureInfo.InvariantCulture, out rq.patient_weight);
                rq.doctor_first_name = doctorFirstname;
                rq.doctor_last_name = doctorLastname;
                if (services != null)
                    rq.service_cd.AddRange(services);

                new WorkRequestXMLWriter(folder("requestFolder"), rq);
                log("Work request " + requisitionNumber + " written");
            }
        }

        /// <summary>
        /// Sends each XML file of the folder; a file whose answer is not a failure moves into the
        /// folder's sent folder, any other stays for the next round.
        /// </summary>
        private void sendFolder(string folderName, Func<string, string> send)
        {
            string source = folder(folderName);
            string sent = Path.Combine(source, "sent");
            Directory.CreateDirectory(sent);
            foreach (string file in Directory.GetFiles(source, "*.xml"))
            {
                step(Path.GetFileName(file), delegate
                {
                    string answer = send(file);
                    log(Path.GetFileName(file) + ": " + answer);
                    if (!answer.StartsWith("Send failed: "))
                        File.Move(file, Path.Combine(sent, Path.GetFileName(file)));
                });
            }
        }

        private void step(string name, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                log(name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Saves one setting into settings.xml; the next round uses it.
        /// </summary>
        internal void changeSetting(string name, string value)
        {
            if (settings.changeSetting(name, value))
                log("Setting " + name + " saved");
            else
                log("Setting " + name + " is not in settings.xml");
        }

        private void log(string text)
        {
            string row = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text;
            new Logger(Path.Combine(baseFolder, settings.getSetting("logFile"))).writeLine(row);
            logList.Items.Add(row);
        }

        private string folder(string name)
        {
            string path = Path.Combine(baseFolder, settings.getSetting(name));
            Directory.CreateDirectory(path);
            return path;
        }

        private int interval()
        {
            int seconds;
            if (int.TryParse(settings.getSetting("interval"), out seconds) && seconds > 0)
                return seconds * 1000;
            return 60000;
        }
    }
}
