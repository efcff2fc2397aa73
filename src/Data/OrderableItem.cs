namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// Holds an orderable item's key, name, display group, inactivation and package name, all as
    /// strings. Inactivated keeps the column's text and is not parsed into a date.
    /// </summary>
    public class OrderableItem
    {
        private string ien;
        private string name;
        private string displayGroupId;
        private string inactivated;
        private string packageName;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string DisplayGroupId { get => displayGroupId; set => displayGroupId = value; }
        public string Inactivated { get => inactivated; set => inactivated = value; }
        public string PackageName { get => packageName; set => packageName = value; }
    }
}
