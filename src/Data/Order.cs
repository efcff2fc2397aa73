/*
 * Holds one order, keeping its foreign keys as strings next to the objects they refer to, plus
 * four nullable dates. The order action test shows how rows fill it: rows sharing an order key
 * fold into one order. Each item key is added to its list once, in first-seen order. The status,
 * patient and location objects stay null when their columns are empty.
 */
using System;
using System.Collections.Generic;

namespace BMS.VistaIntegration.Data
{
    public class Order
    {
        private string ien;
        private string displayGroupId;
        private string hospitalLocationId;
        private string orderNumber;
        private string patientId;
        private string statusId;
        /// <summary>
        /// Nullable so that an empty date column gives null rather than a default; the test shows
        /// an absent stop date reads back as null.
        /// </summary>
        private DateTime? dcDate;
        private DateTime? lastActivityDate;
        private DateTime? startDate;
        private DateTime? stopDate;
        private HospitalLocation hospitalLocation;
        /// <summary>
        /// The list type does not remove duplicates by itself; the test shows a repeated row for an
        /// item already listed adds nothing.
        /// </summary>
        private List<string> orderOrderableItemIds;
        private Patient patient;
        private OrderStatus orderStatus;

        public string IEN { get => ien; set => ien = value; }
        public string DisplayGroupId { get => displayGroupId; set => displayGroupId = value; }
        public string HospitalLocationId { get => hospitalLocationId; set => hospitalLocationId = value; }
        public string OrderNumber { get => orderNumber; set => orderNumber = value; }
        public string PatientId { get => patientId; set => patientId = value; }
        public string StatusId { get => statusId; set => statusId = value; }
        public DateTime? DC_Date { get => dcDate; set => dcDate = value; }
        public DateTime? LastActivityDate { get => lastActivityDate; set => lastActivityDate = value; }
        public DateTime? StartDate { get => startDate; set => startDate = value; }
        public DateTime? StopDate { get => stopDate; set => stopDate = value; }
        public HospitalLocation HospitalLocation { get => hospitalLocation; set => hospitalLocation = value; }
        public List<string> OrderOrderableItemIds { get => orderOrderableItemIds; set => orderOrderableItemIds = value; }
        public Patient Patient { get => patient; set => patient = value; }
        public OrderStatus OrderStatus { get => orderStatus; set => orderStatus = value; }
    }
}
