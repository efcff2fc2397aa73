/*
 * Holds one appointment: its status texts, clinic telephone and two nullable times, plus the
 * clinic and the patient, each as a key and an object. It has no IEN field; the tests show the
 * resume key is taken from the last appointment's time instead.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    public class PatientAppointment
    {
        private string currentStatus;
        private string hospitalLocationId;
        private string patientId;
        private string status;
        private string telephoneOfClinic;
        private DateTime? appointmentDateTime;
        private DateTime? dateAppointmentMade;
        private HospitalLocation hospitalLocation;
        private Patient patient;

        public string CurrentStatus { get => currentStatus; set => currentStatus = value; }
        public string HospitalLocationId { get => hospitalLocationId; set => hospitalLocationId = value; }
        public string PatientId { get => patientId; set => patientId = value; }
        public string Status { get => status; set => status = value; }
        public string TelephoneOfClinic { get => telephoneOfClinic; set => telephoneOfClinic = value; }
        // Its text is the resume key, empty when no time was read.
        public DateTime? AppointmentDateTime { get => appointmentDateTime; set => appointmentDateTime = value; }
        /// <summary>
        /// Null when the row leaves the column empty, as the test's first appointment shows.
        /// </summary>
        public DateTime? DateAppointmentMade { get => dateAppointmentMade; set => dateAppointmentMade = value; }
        public HospitalLocation HospitalLocation { get => hospitalLocation; set => hospitalLocation = value; }
        public Patient Patient { get => patient; set => patient = value; }
    }
}
