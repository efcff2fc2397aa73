namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// Holds a medical center division's key, name and facility number; the list test fills the
    /// number from the FACILITY_NUMBER column.
    /// </summary>
    public class MedicalCenterDivision
    {
        private string ien;
        private string name;
        private string facilityNumber;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string FacilityNumber { get => facilityNumber; set => facilityNumber = value; }
    }
}
