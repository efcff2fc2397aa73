/*
 * Checks translation of patient rows: rows whose PATIENT key is empty are dropped, and the rest
 * are filled field by field. Values that are unreadable or absent are left at a default or null.
 * Admitted-patient rows, read with their own column names, get their social security number
 * dashed. Each test reads rows built by Rows.Reader and asserts on both the returned list and the
 * last IEN.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class PatientTests
    {
        [Fact]
        public void PatientsWithoutAKeyAreDroppedAndTheOthersFilled()
        {
            // The third row sets PATIENT to an empty string rather than leaving it null, and is
            // expected to be skipped.
            var reader = Rows.Reader(Rows.Patient,
                "PATIENT=7^PATIENT_NAME=DOE,JOHN^PATIENT_DATE_OF_BIRTH=1950-05-02^f1U4N=D6789^PATIENT_SEX=MALE^SOCIAL_SECURITY_NUMBER=123456789^"
                    + "PATIENT_TREATING_SPECIALTY=20^PATIENT_TREATING_SPECIALTY_NAME=CARDIOLOGY^SERVICE_CONNECTED_PERCENTAGE=30^DIAGNOSIS=CHF^"
                    + "PATIENT_ATTENDING_PHYSICIAN=40^PATIENT_ATTENDING_PHYSICIAN_NAME=WHO,DR",
                "PATIENT=8^PATIENT_NAME=ROE,JANE^PATIENT_DATE_OF_BIRTH=unknown^PATIENT_SEX=F^PATIENT_TREATING_SPECIALTY_NAME=NONE^PATIENT_ATTENDING_PHYSICIAN_NAME=NOBODY",
                "PATIENT=^PATIENT_NAME=NO KEY");

            string lastIen = Translators.Translate<Data.Patient>(reader, true, out IList<Data.Patient> patients);

            // The dropped third row does not become the last IEN; the last kept row, 8, does.
            Assert.Equal("8", lastIen);
            Assert.Equal(2, patients.Count);
            Data.Patient patient = patients[0];
            Assert.Equal(new DateTime(1950, 5, 2), patient.DateOfBirth);
            Assert.Equal("D6789", patient.Name1U4N);
            // A PATIENT_SEX of MALE is expected to reduce to its first character, M.
            Assert.Equal('M', patient.Sex);
            // Nine digits are expected to split 3-2-4, so 123456789 becomes 123-45-6789.
            Assert.Equal("123-45-6789", patient.SocialSecurityNumber);
            Assert.Equal("CARDIOLOGY", patient.TreatingSpecialty.Name);
            Assert.Equal(30, patient.ServiceConnectedPercentage);
            Assert.Equal("CHF", patient.AdmittingDiagnosis);
            Assert.Equal("WHO,DR", patient.AttendingPhysician.Name);
            // A date of birth that does not parse, such as unknown, gives DateTime.MinValue rather
            // than an error.
            Assert.Equal(DateTime.MinValue, patients[1].DateOfBirth);
            Assert.Null(patients[1].SocialSecurityNumber);
            Assert.Null(patients[1].ServiceConnectedPercentage);
            // Row 8 sets only the specialty and physician names. With their key columns null, both
            // nested records stay null.
            Assert.Null(patients[1].TreatingSpecialty);
            Assert.Null(patients[1].AttendingPhysician);
        }

        [Fact]
        public void AdmittedPatientsGetTheDashedSsn()
        {
            // Admitted patients use their own column names, IEN, NAME and SOCIAL_SECURITY_NUMBER,
            // rather than the PATIENT column set.
            var reader = Rows.Reader("IEN^NAME^SOCIAL_SECURITY_NUMBER^CURRENT_ADMISSION^CURRENT_MOVEMENT",
                "IEN=7^NAME=DOE,JOHN^SOCIAL_SECURITY_NUMBER=123456789^CURRENT_ADMISSION=900^CURRENT_MOVEMENT=901",
                "IEN=8^NAME=ROE,JANE^SOCIAL_SECURITY_NUMBER=987654321^CURRENT_ADMISSION=910^CURRENT_MOVEMENT=911");

            string lastIen = Translators.Translate<Data.AdmittedPatient>(reader, true, out IList<Data.AdmittedPatient> patients);

            Assert.Equal("8", lastIen);
            // The same 3-2-4 dashing applies here, exposed through SSN.
            Assert.Equal("123-45-6789", patients[0].SSN);
            Assert.Equal("900", patients[0].AdmissionIen);
            Assert.Equal("901", patients[0].MovementIen);
        }
    }
}
