/*
 * Checks that room-bed rows sharing an IEN fold into one bed, with beds kept in order of first
 * appearance. Each row contributes a ward with its specialty and out-of-service flag, along with
 * out-of-service dates and the bed hold. A second test runs with the flag false and no bed-hold
 * columns. It expects repeated wards and dates to be kept once and an empty ward key to add
 * nothing.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class RoomBedTests
    {
        /// <summary>
        /// Bed columns followed by the shared ward set. The bed-hold columns are added only where
        /// the flag is true.
        /// </summary>
        private const string Columns = "IEN^NAME^CURRENTLY_OUTOFSERVICE^OUT_OF_SERVICE_DATE^" + Rows.Ward;

        [Fact]
        public void RowsOfOneBedFoldIntoOneBedBesideAnother()
        {
            // Bed 1 appears in rows one and three with bed 2 between them, so the folding must not
            // depend on rows being adjacent.
            var reader = Rows.Reader(Columns + "^BED_HOLD^BED_HOLD_DATE",
                "IEN=1^NAME=101-A^CURRENTLY_OUTOFSERVICE=1^OUT_OF_SERVICE_DATE=2026-03-01 08:30^BED_HOLD=77^BED_HOLD_DATE=2026-02-27 10:00^WARD_IEN=10^WARD_SPECIALTY_IEN=5^WARD_SPECIALTY_NAME=SURGERY",
                "IEN=2^NAME=102-A^CURRENTLY_OUTOFSERVICE=0^WARD_IEN=10",
                "IEN=1^NAME=101-A^WARD_IEN=11^WARD_NAME=SOUTH^WARD_CURRENTLY_OUTOFSERVICE=1");

            string lastIen = Translators.Translate<Data.RoomBed>(reader, true, out IList<Data.RoomBed> beds);

            Assert.Equal("1", lastIen);
            // Beds keep the order in which their IEN first appears.
            Assert.Equal(new[] { "1", "2" }, new[] { beds[0].IEN, beds[1].IEN });
            Data.RoomBed bed = beds[0];
            Assert.True(bed.CurrentlyOutOfService);
            Assert.Equal(new[] { "10", "11" }, bed.WardsWhichCanAssign);
            Assert.Equal("SURGERY", bed.Wards[0].Specialty.Name);
            Assert.True(bed.Wards[1].IsCurrentlyOutOfService);
            // Row three gives no WARD_SPECIALTY_IEN, so its ward has no specialty even though the
            // ward itself is kept.
            Assert.Null(bed.Wards[1].Specialty);
            Assert.Equal(new[] { new DateTime(2026, 3, 1, 8, 30, 0) }, bed.OutOfServiceDates);
            Assert.Equal("77", bed.BedHoldPatientIen);
            Assert.Equal(new DateTime(2026, 2, 27, 10, 0, 0), bed.BedHoldStartDate);
            Assert.False(beds[1].CurrentlyOutOfService);
            // Bed 2 has no out-of-service date, so the list is expected to be empty, not null.
            Assert.Empty(beds[1].OutOfServiceDates);
            Assert.Null(beds[1].BedHoldStartDate);
        }

        [Fact]
        public void WithoutBedHoldsRepeatedWardsAndDatesAreKeptOnce()
        {
            // Rows one and two are identical, and row three sets WARD_IEN to an empty string.
            var reader = Rows.Reader(Columns,
                "IEN=1^NAME=101-A^OUT_OF_SERVICE_DATE=2026-03-01 08:30^WARD_IEN=10",
                "IEN=1^NAME=101-A^OUT_OF_SERVICE_DATE=2026-03-01 08:30^WARD_IEN=10",
                "IEN=1^NAME=101-A^WARD_IEN=");

            string lastIen = Translators.Translate<Data.RoomBed>(reader, false, out IList<Data.RoomBed> beds);

            Assert.Equal("1", lastIen);
            Data.RoomBed bed = Assert.Single(beds);
            // Ward 10 appears twice and the empty ward key is ignored, leaving a single ward.
            Assert.Equal(new[] { "10" }, bed.WardsWhichCanAssign);
            Assert.Single(bed.Wards);
            Assert.Single(bed.OutOfServiceDates);
            Assert.Null(bed.BedHoldPatientIen);
        }
    }
}
