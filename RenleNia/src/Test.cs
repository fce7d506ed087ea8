/*
 * One test within a panel; every result, status and range field is a string defaulting to empty,
 * so a field the file lacks is sent to the service as an empty string rather than null.
 */
namespace RenleNia {
    class Test {
        public string testStatusCode = "";
        public string testStatus = "";
        public string testResultAbnormal = "";
        public string testResultAbnormalCode = "";
        public string testResultReleasedByInitials = "";
        public string testResult = "";
        public string testResultUOM = "";
        public string testLowRange = "";
        public string testHighRange = "";
        public string testExtremeLowRange = "";
        public string testExtremeHighRange = "";
        public string testWorklist = "";
        public string testNote = "";
        public string testCode = "";
        public string testName = "";

        public Test() {
        }
    }
}
