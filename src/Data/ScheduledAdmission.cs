/*
 * Holds one scheduled admission: who scheduled it, who provides it and who cancelled it, the
 * patient, division, treating specialty and ward it is for, the expected stay, and its reservation
 * and cancel times. Each link is a key string, and every key except CancelledById also has an
 * object slot. The cancel time and stay length are nullable and use null for absence; the
 * reservation time cannot.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    public class ScheduledAdmission
    {
        private string ien;
        private string admittingDiagnosis;
        private string cancelledById;
        private string medicalCenterDivisionId;
        private string patientId;
        private string providerId;
        private string schedulerId;
        /// <summary>
        /// Plain text, not a flag or a key; nothing here parses it.
        /// </summary>
        private string surgery;
        private string treatingSpecialtyId;
        private string wardLocationId;
        private DateTime? dateTimeCancelled;
        /// <summary>
        /// Nullable, so a missing value is kept apart from a stay of zero.
        /// </summary>
        private int? lengthOfStayExpected;
        private DateTime reservationDateTime;
        private MedicalCenterDivision medicalCenterDivision;
        private Patient patient;
        private NewPerson provider;
        private NewPerson scheduler;
        private FacilityTreatingSpecialty treatingSpecialty;
        private WardLocation ward;

        public string IEN { get => ien; set => ien = value; }
        public string AdmittingDiagnosis { get => admittingDiagnosis; set => admittingDiagnosis = value; }
        public string CancelledById { get => cancelledById; set => cancelledById = value; }
        public string MedicalCenterDivisionId { get => medicalCenterDivisionId; set => medicalCenterDivisionId = value; }
        public string PatientId { get => patientId; set => patientId = value; }
        public string ProviderId { get => providerId; set => providerId = value; }
        public string SchedulerId { get => schedulerId; set => schedulerId = value; }
        public string Surgery { get => surgery; set => surgery = value; }
        public string TreatingSpecialtyId { get => treatingSpecialtyId; set => treatingSpecialtyId = value; }
        public string WardLocationId { get => wardLocationId; set => wardLocationId = value; }
        public DateTime? DateTimeCancelled { get => dateTimeCancelled; set => dateTimeCancelled = value; }
        public int? LengthOfStayExpected { get => lengthOfStayExpected; set => lengthOfStayExpected = value; }
        // Left at its default when empty.
        public DateTime ReservationDateTime { get => reservationDateTime; set => reservationDateTime = value; }
        public MedicalCenterDivision MedicalCenterDivision { get => medicalCenterDivision; set => medicalCenterDivision = value; }
        public Patient Patient { get => patient; set => patient = value; }
        public NewPerson Provider { get => provider; set => provider = value; }
        public NewPerson Scheduler { get => scheduler; set => scheduler = value; }
        public FacilityTreatingSpecialty TreatingSpecialty { get => treatingSpecialty; set => treatingSpecialty = value; }
        /// <summary>
        /// Named Ward while its key is WardLocationId, the same split as in PatientMovement.
        /// </summary>
        public WardLocation Ward { get => ward; set => ward = value; }
    }
}
