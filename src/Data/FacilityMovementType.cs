/*
 * Holds a movement type's key, name and active flag; the tests show a flag of 1 reads as active
 * and an empty flag as inactive.
 */
namespace BMS.VistaIntegration.Data
{
    public class FacilityMovementType
    {
        private string ien;
        private string name;
        private bool active;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public bool Active { get => active; set => active = value; }
    }
}
