/*
 * Holds one work request's fields, each starting at a default so callers can fill only what they
 * have. The XML writer reads them as it builds its document.
 */
using System;
using System.Collections.Generic;

namespace RenleNia
{
    class WorkRequest
    {
        public DateTime message_dt = new DateTime(1970, 01, 01);
        public string requisition_number = "";
        public string client_id = "";
        public string client_first_name = "";
        public string client_last_name = "";
        public string patient_id = "";
        public string patient_species = "";
        public string patient_gender = "";
        public string patient_name = "";
        public string patient_breed = "";
        /// <summary>
        /// January 1, 1970 marks an unknown birth date, and the writer emits an empty element for
        /// it.
        /// </summary>
        public DateTime patient_birth_dt = new DateTime(1970, 01, 01);
        public string patient_weight_unit = "";
        public decimal patient_weight = 0;
        public string doctor_first_name = "";
        public string doctor_last_name = "";
        public List<string> service_cd = new List<string>();
        public string message_sub_type = "";
    }
}
