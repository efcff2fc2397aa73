namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// Holds a specialty's key and name; a ward links to it through its specialty key.
    /// </summary>
    public class Specialty
    {
        private string ien;
        private string name;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
    }
}
