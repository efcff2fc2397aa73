/*
 * Holds the settings for one cache command: its query text, an optional date range and row count,
 * IEN values, clinic and orderable-item IEN lists, patient SSNs, a movement transaction type and a
 * bed-hold flag. Each property reads and writes its backing field directly, with no validation or
 * copying.
 */
using System;
using System.Collections.Generic;

using BMS.Utils;

namespace BMS.VistaIntegration.Cache.Commands
{
    public class CacheCommandInfo
    {
        private DateTime? startDate;
        private DateTime? endDate;
        private int? rowCount;
        private string lastIen;
        private string fromIen;
        private bool hasMore;
        private string commandQuery;
        private string ien;
        private IEnumerable<string> orderableItemsIen;
        private IEnumerable<string> clinicsIen;
        private MovementTransactionType transactionType;
        private bool isBedHoldSupported;
        private string patientSsns;

        /// <summary>
        /// Only HasMore, LastIen ("0") and IsBedHoldSupported get non-default starting values; the
        /// date range and row count start as null, and TransactionType starts as the enum's default
        /// value.
        /// </summary>
        public CacheCommandInfo(string commandQuery)
        {
            HasMore = true;
            CommandQuery = commandQuery;
            LastIen = "0";
            IsBedHoldSupported = true;
        }

        public DateTime? StartDate { get => startDate; set => startDate = value; }
        public DateTime? EndDate { get => endDate; set => endDate = value; }
        public int? RowCount { get => rowCount; set => rowCount = value; }
        public string LastIen { get => lastIen; set => lastIen = value; }
        public string FromIen { get => fromIen; set => fromIen = value; }
        public bool HasMore { get => hasMore; set => hasMore = value; }
        public string CommandQuery { get => commandQuery; set => commandQuery = value; }
        public string Ien { get => ien; set => ien = value; }
        /// <summary>
        /// The IEN lists are stored as given, so later changes to the source collection show
        /// through.
        /// </summary>
        public IEnumerable<string> OrderableItemsIen { get => orderableItemsIen; set => orderableItemsIen = value; }

        public IEnumerable<string> ClinicsIen { get => clinicsIen; set => clinicsIen = value; }
        public MovementTransactionType TransactionType { get => transactionType; set => transactionType = value; }
        public bool IsBedHoldSupported { get => isBedHoldSupported; set => isBedHoldSupported = value; }
        public string PatientSsns { get => patientSsns; set => patientSsns = value; }
    }
}
