namespace BMS.VistaIntegration.Data.WF
{
    /// <summary>
    /// Holds a bed switch's key with the bed and ward keys, which the list test fills from ROOMBED
    /// and WARD_LOCATION. Its key is spelled Ien, not IEN as in the other records.
    /// </summary>
    public class BedSwitch
    {
        private string ien;
        private string roomBedIen;
        private string wardIen;

        public string Ien { get => ien; set => ien = value; }
        public string RoomBedIen { get => roomBedIen; set => roomBedIen = value; }
        public string WardIen { get => wardIen; set => wardIen = value; }
    }
}
