/*
 * Holds one admitted patient's key, name and SSN, plus the keys of the admission and movement that
 * tie the patient to other records. Each value is a plain get/set pair over a private field, with
 * no checks.
 */
namespace BMS.VistaIntegration.Data
{
    public class AdmittedPatient
    {
        private string ien;
        private string name;
        private string ssn;
        private string admissionIen;
        private string movementIen;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string SSN { get => ssn; set => ssn = value; }
        public string AdmissionIen { get => admissionIen; set => admissionIen = value; }
        public string MovementIen { get => movementIen; set => movementIen = value; }
    }
}
