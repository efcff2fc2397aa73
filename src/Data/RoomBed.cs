/*
 * Holds one bed: its hold, whether it is out of service, its out-of-service dates, and its wards
 * both as keys and as objects. The three lists start null until something assigns them, so a bed
 * built here reads Wards as null, not empty.
 */
using System;
using System.Collections.Generic;

namespace BMS.VistaIntegration.Data
{
    public class RoomBed
    {
        private string ien;
        private string name;
        private string bedHoldPatientIen;
        private bool currentlyOutOfService;
        /// <summary>
        /// Nullable and paired with BedHoldPatientIen; the example reads its value whenever the
        /// patient key is non-empty.
        /// </summary>
        private DateTime? bedHoldStartDate;
        private List<string> wardsWhichCanAssign;
        private List<WardLocation> wards;
        private List<DateTime> outOfServiceDates;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string BedHoldPatientIen { get => bedHoldPatientIen; set => bedHoldPatientIen = value; }
        public bool CurrentlyOutOfService { get => currentlyOutOfService; set => currentlyOutOfService = value; }
        public DateTime? BedHoldStartDate { get => bedHoldStartDate; set => bedHoldStartDate = value; }
        public List<string> WardsWhichCanAssign { get => wardsWhichCanAssign; set => wardsWhichCanAssign = value; }
        public List<WardLocation> Wards { get => wards; set => wards = value; }
        public List<DateTime> OutOfServiceDates { get => outOfServiceDates; set => outOfServiceDates = value; }
    }
}
