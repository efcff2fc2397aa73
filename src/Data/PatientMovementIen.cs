using System;

namespace BMS.VistaIntegration.Data
{
    /// <summary>
    /// Pairs a movement's key with its time; the list test shows a row without a time leaves the
    /// default DateTime.
    /// </summary>
    public class PatientMovementIen
    {
        private string ien;
        private DateTime dateTime;

        public string IEN { get => ien; set => ien = value; }
        public DateTime DateTime { get => dateTime; set => dateTime = value; }
    }
}
