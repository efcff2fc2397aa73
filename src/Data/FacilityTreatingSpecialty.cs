/*
 * Holds a treating specialty's key and name, plus SpecialtyId, which the list test shows is filled
 * from the row's SPECIALTY column.
 */
namespace BMS.VistaIntegration.Data
{
    public class FacilityTreatingSpecialty
    {
        private string ien;
        private string name;
        private string specialtyId;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string SpecialtyId { get => specialtyId; set => specialtyId = value; }
    }
}
