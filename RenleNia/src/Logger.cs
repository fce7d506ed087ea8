/*
 * Appends one line per call to a text file, opening the file before each write and closing it
 * afterwards, so no handle stays open between calls.
 */
using System;

namespace RenleNia {
    class Logger {
        System.IO.StreamWriter textlog;
        private string textlog_path;


        public Logger(string path) {
            textlog_path = path;
        }

        public bool writeLine(string row) {
            bool result;

            try {
                this.initFile();
                textlog.WriteLine(row);
                // Close flushes the buffered line, so the write only counts as done if closing
                // succeeds.
                result = this.endLog();
            } catch (System.Exception ex) {
                this.endLog();
                result = false;
            }

            return result;
        }

        public bool endLog() {
            bool result;

            try {
                textlog.Close();
                result = true;
            }
            catch (System.Exception ex) {
                result = false;
            }

            return result;
        }


        private void initFile() {
            try {
                System.IO.FileInfo ff = new System.IO.FileInfo(this.textlog_path);
                // A file over 10000000 bytes is truncated and started afresh; a missing file makes
                // Length throw, and the catch below creates it.
                if (ff.Length > 10000000) {
                    textlog = System.IO.File.CreateText(this.textlog_path);
                }
                else {
                    textlog = System.IO.File.AppendText(this.textlog_path);
                }

            }
            catch (System.Exception ex) {
                textlog = System.IO.File.CreateText(this.textlog_path);
            }
        }


    }
}
