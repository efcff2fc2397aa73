/*
 * Checks that a scheduled-admission row fills its nested division, patient, provider, scheduler,
 * specialty and ward records from their key columns. A row that gives only names for these records
 * gets null nested records instead. The test also pins which missing values come back null and
 * which come back as a default date.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class ScheduledAdmissionTests
    {
        [Fact]
        public void NestedRecordsAreNullWhenTheirKeysAreEmpty()
        {
            // The second row gives names such as NONE and NOBODY but no key columns, so every
            // nested record should come out null.
            var reader = Rows.Reader("IEN^ADMITTING_DIAGNOSIS^CANCELLED_BY^DATETIME_CANCELLED^LENGTH_OF_STAY_EXPECTED^DIVISION^DIVISION_NAME^PROVIDER^"
                    + "PROVIDER_NAME^RESERVATION_DATETIME^SCHEDULER^SCHEDULER_NAME^SURGERY^TREATING_SPECIALTY^TREATING_SPECIALTY_NAME^" + Rows.Ward + "^" + Rows.Patient,
                "IEN=60^LENGTH_OF_STAY_EXPECTED=3^DIVISION=2^DIVISION_NAME=MAIN^PATIENT=7^PROVIDER=40^PROVIDER_NAME=WHO,DR^SCHEDULER=41^"
                    + "SCHEDULER_NAME=CLERK,A^RESERVATION_DATETIME=2026-03-04 07:00^TREATING_SPECIALTY=20^TREATING_SPECIALTY_NAME=CARDIOLOGY^WARD_IEN=10",
                "IEN=61^DIVISION_NAME=NONE^PROVIDER_NAME=NOBODY^SCHEDULER_NAME=NOBODY^TREATING_SPECIALTY_NAME=NONE^DATETIME_CANCELLED=2026-03-02 12:00");

            string lastIen = Translators.Translate<Data.ScheduledAdmission>(reader, true, out IList<Data.ScheduledAdmission> admissions);

            // Both rows are kept, and the last IEN is that of the second row.
            Assert.Equal("61", lastIen);
            Data.ScheduledAdmission admission = admissions[0];
            Assert.Equal(3, admission.LengthOfStayExpected);
            Assert.Equal(new DateTime(2026, 3, 4, 7, 0, 0), admission.ReservationDateTime);
            Assert.Equal("MAIN", admission.MedicalCenterDivision.Name);
            Assert.Equal("7", admission.Patient.IEN);
            Assert.Equal("WHO,DR", admission.Provider.Name);
            Assert.Equal("CLERK,A", admission.Scheduler.Name);
            Assert.Equal("CARDIOLOGY", admission.TreatingSpecialty.Name);
            Assert.Equal("10", admission.Ward.IEN);
            // DATETIME_CANCELLED is absent from the first row, so the nullable cancel date stays
            // null.
            Assert.Null(admission.DateTimeCancelled);
            Data.ScheduledAdmission bare = admissions[1];
            Assert.Null(bare.MedicalCenterDivision);
            Assert.Null(bare.Patient);
            Assert.Null(bare.Provider);
            Assert.Null(bare.Scheduler);
            Assert.Null(bare.TreatingSpecialty);
            Assert.Null(bare.Ward);
            // A missing length of stay gives null, while a missing reservation date gives
            // default(DateTime), as asserted next.
            Assert.Null(bare.LengthOfStayExpected);
            Assert.Equal(default(DateTime), bare.ReservationDateTime);
            Assert.Equal(new DateTime(2026, 3, 2, 12, 0, 0), bare.DateTimeCancelled);
        }
    }
}
