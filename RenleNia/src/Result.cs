/*
 * One assay result from an instrument file; the value and all range bounds are kept as strings,
 * empty by default.
 */
namespace RenleNia {
    class Result {
        public string assay_name = "";
        public string value_uom_cd = "";
        public string value = "";
        public string qualifier = "";
        public string critical_low = "";
        public string low = "";
        public string high = "";
        public string critical_high = "";

        public Result() {
        }
    }
}
