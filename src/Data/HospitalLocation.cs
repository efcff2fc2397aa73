/*
 * Holds a hospital location's name, abbreviation and telephone, with its ward kept both as a key
 * and as an object. The location test shows the two move together: a row with a ward key gets
 * both, and a row with an empty ward key leaves both null.
 */
namespace BMS.VistaIntegration.Data
{
    public class HospitalLocation
    {
        private string ien;
        private string name;
        private string abbreviation;
        private string telephone;
        private string wardLocationId;
        private WardLocation wardLocation;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string Abbreviation { get => abbreviation; set => abbreviation = value; }
        public string Telephone { get => telephone; set => telephone = value; }
        public string WardLocationId { get => wardLocationId; set => wardLocationId = value; }
        public WardLocation WardLocation { get => wardLocation; set => wardLocation = value; }
    }
}
