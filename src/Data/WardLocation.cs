namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// Holds a ward's key, name, out-of-service flag, and specialty as both key and object. The
    /// location test shows a ward with no specialty key gets a null Specialty even when a specialty
    /// name is given.
    /// </summary>
    public class WardLocation
    {
        private string ien;
        private string name;
        private string specialtyId;
        private bool isCurrentlyOutOfService;
        private Specialty specialty;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string SpecialtyId { get => specialtyId; set => specialtyId = value; }
        public bool IsCurrentlyOutOfService { get => isCurrentlyOutOfService; set => isCurrentlyOutOfService = value; }
        public Specialty Specialty { get => specialty; set => specialty = value; }
    }
}
