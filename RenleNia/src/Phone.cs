/*
 * One practice phone entry; each field starts as an empty string.
 */
namespace RenleNia {
    class Phone {
        public string phoneName = "";
        public string phoneType = "";
        public string phoneNumber = "";

        public Phone() {
        }
    }
}
