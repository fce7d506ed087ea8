/*
 * A result panel holding its tests, nested panels and tag strings; every list starts empty, never
 * null.
 */
using System.Collections.Generic;

namespace RenleNia {
    class Panel {
        public string panelCode = "";
        public string panelName = "";
        public List<Test> tests = new List<Test>();
        public List<Panel> panels = new List<Panel>();
        public List<string> tags = new List<string>();

        public Panel() {
        }
    }
}
