/*
 * Checks that translating patient-movement rows folds repeated rows for one movement into a single
 * record. The bed, the bed's assigning wards, its out-of-service dates and its bed hold are built
 * from every row of that movement. A second call, made without the bed-hold columns and with the
 * flag false, builds the bed but leaves its hold empty. Rows come from Rows.Reader, which fills
 * only the columns each row names and leaves the rest a database null.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class PatientMovementTests
    {
        /// <summary>
        /// Movement columns followed by the shared ward and patient column sets. The bed-hold
        /// columns are appended only in the first call, which is also the call that passes true.
        /// </summary>
        private const string Columns = "IEN^DATE_TIME^ENTERED_BY^ENTERED_BY_NAME^ENTERED_ON_DATETIME^TRANSACTION_ID^TYPE_OF_MOVEMENT^TYPE_OF_MOVEMENT_NAME^"
            + "CURRENT_ADMISSION^RB_IEN^RB_NAME^RB_OUT_OF_SERVICE^RB_OUT_OF_SERVICE_DATE^RB_WARD_IEN^RB_WARD_NAME^RB_WARD_OUT_OF_SERVICE^"
            + "RB_WARD_SPECIALTY_IEN^RB_WARD_SPECIALTY_NAME^" + Rows.Ward + "^" + Rows.Patient;

        [Fact]
        public void RowsOfOneMovementFoldTheBedsWardsAndDates()
        {
            // Rows one and three share IEN 900, so they are expected to merge into one movement.
            // Row 901 names a bed but has no RB_IEN.
            var reader = Rows.Reader(Columns + "^BED_HOLD^BED_HOLD_DATE",
                "IEN=900^DATE_TIME=2026-03-01 08:30^TYPE_OF_MOVEMENT=1^TYPE_OF_MOVEMENT_NAME=ADMISSION^ENTERED_BY_NAME=NOBODY^PATIENT=7^WARD_IEN=10^"
                    + "RB_IEN=101^RB_NAME=101-A^RB_OUT_OF_SERVICE=1^RB_OUT_OF_SERVICE_DATE=2026-02-01 00:00^RB_WARD_IEN=11^RB_WARD_SPECIALTY_IEN=5^"
                    + "BED_HOLD=7^BED_HOLD_DATE=2026-02-27 10:00",
                "IEN=901^DATE_TIME=2026-03-02 09:00^RB_NAME=NO KEY",
                "IEN=900^WARD_IEN=10^RB_IEN=101^RB_WARD_IEN=12^RB_OUT_OF_SERVICE_DATE=2026-02-05 00:00");

            // The flag is true here because this reader carries the BED_HOLD and BED_HOLD_DATE
            // columns.
            string lastIen = Translators.Translate<Data.PatientMovement>(reader, true, out IList<Data.PatientMovement> movements);

            // Rows run 900, 901, 900, so the returned IEN is that of the last row read, not the
            // highest one.
            Assert.Equal("900", lastIen);
            Assert.Equal(2, movements.Count);
            Data.PatientMovement movement = movements[0];
            Assert.Equal(new DateTime(2026, 3, 1, 8, 30, 0), movement.DateTime);
            Assert.Equal("ADMISSION", movement.TypeOfMovement.Name);
            // ENTERED_BY has no value, so EnteredBy stays null even though ENTERED_BY_NAME is
            // given.
            Assert.Null(movement.EnteredBy);
            Assert.Equal("7", movement.Patient.IEN);
            Assert.Equal("10", movement.Ward.IEN);
            Data.RoomBed bed = movement.Bed;
            Assert.True(bed.CurrentlyOutOfService);
            // Ward 11 comes from the first row and ward 12 from the third, kept in row order.
            Assert.Equal(new[] { "11", "12" }, bed.WardsWhichCanAssign);
            Assert.Equal("5", bed.Wards[0].Specialty.IEN);
            Assert.Equal(new[] { new DateTime(2026, 2, 1), new DateTime(2026, 2, 5) }, bed.OutOfServiceDates);
            Assert.Equal("7", bed.BedHoldPatientIen);
            Assert.Equal(new DateTime(2026, 2, 27, 10, 0, 0), bed.BedHoldStartDate);
            // Row 901 names a bed only by RB_NAME, and without RB_IEN no bed is built.
            Assert.Null(movements[1].Bed);

            // With no bed-hold columns and the flag false, the bed is still built but its hold
            // patient stays null.
            Translators.Translate<Data.PatientMovement>(Rows.Reader(Columns, "IEN=902^RB_IEN=102"), false, out movements);

            Assert.Null(movements[0].Bed.BedHoldPatientIen);
        }
    }
}
