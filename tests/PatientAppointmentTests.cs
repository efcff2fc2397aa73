/*
 * Checks that appointments are read one per row with their clinic and patient. It also checks that
 * the resume key is the last appointment's time as text, or an empty string when the last row has
 * no time.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class PatientAppointmentTests
    {
        private const string Columns = "APPOINTMENT_DATETIME^CURRENT_STATUS^DATE_APPOINTMENT_MADE^STATUS^TELEPHONE_OF_CLINIC^" + Rows.Hospital + "^" + Rows.Patient;

        [Fact]
        public void TheKeyIsTheLastAppointmentsTimeAndEmptyWithoutOne()
        {
            var reader = Rows.Reader(Columns,
                "APPOINTMENT_DATETIME=2026-03-01 08:30^STATUS=SCHEDULED^HOSPITAL_LOCATION_IEN=30^HOSPITAL_LOCATION_NAME=LAB^PATIENT=7^PATIENT_NAME=DOE,JOHN",
                "APPOINTMENT_DATETIME=2026-03-02 09:15^DATE_APPOINTMENT_MADE=2026-02-20 14:00");

            string lastIen = Translators.Translate<Data.PatientAppointment>(reader, true, out IList<Data.PatientAppointment> appointments);

            // The key is DateTime.ToString of the parsed time, so it follows the current culture's
            // format rather than the column's own text.
            Assert.Equal(new DateTime(2026, 3, 2, 9, 15, 0).ToString(), lastIen);
            Assert.Equal("LAB", appointments[0].HospitalLocation.Name);
            Assert.Equal("DOE,JOHN", appointments[0].Patient.Name);
            Assert.Null(appointments[0].DateAppointmentMade);
            Assert.Null(appointments[1].Patient);
            Assert.Equal(new DateTime(2026, 2, 20, 14, 0, 0), appointments[1].DateAppointmentMade);

            // The second row has no APPOINTMENT_DATETIME, so the key becomes an empty string, yet
            // the row still gives an appointment.
            lastIen = Translators.Translate<Data.PatientAppointment>(Rows.Reader(Columns, "APPOINTMENT_DATETIME=2026-03-01 08:30", "STATUS=NO TIME"), true, out appointments);

            Assert.Equal("", lastIen);
            Assert.Null(appointments[1].AppointmentDateTime);
        }
    }
}
