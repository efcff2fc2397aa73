/*
 * Holds a patient's identity, admitting diagnosis, treating specialty and attending physician,
 * with each link kept as a key string beside an optional object. DateOfBirth is a plain DateTime,
 * so an unread birth date shows as DateTime's default rather than null. Sex and
 * ServiceConnectedPercentage are nullable and can be absent.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    public class Patient
    {
        private string ien;
        private string name;
        private string name1U4N;
        private string socialSecurityNumber;
        private string treatingSpecialtyId;
        private string admittingDiagnosis;
        private DateTime dateOfBirth;
        private char? sex;
        private int? serviceConnectedPercentage;
        /// <summary>
        /// Paired with TreatingSpecialtyId, but nothing here keeps the two in step, so either may
        /// be set without the other.
        /// </summary>
        private FacilityTreatingSpecialty treatingSpecialty;
        private NewPerson attendingPhysician;

        public string IEN { get => ien; set => ien = value; }
        public string Name { get => name; set => name = value; }
        public string Name1U4N { get => name1U4N; set => name1U4N = value; }
        public string SocialSecurityNumber { get => socialSecurityNumber; set => socialSecurityNumber = value; }
        public string TreatingSpecialtyId { get => treatingSpecialtyId; set => treatingSpecialtyId = value; }
        public string AdmittingDiagnosis { get => admittingDiagnosis; set => admittingDiagnosis = value; }
        public DateTime DateOfBirth { get => dateOfBirth; set => dateOfBirth = value; }
        public char? Sex { get => sex; set => sex = value; }
        public int? ServiceConnectedPercentage { get => serviceConnectedPercentage; set => serviceConnectedPercentage = value; }
        public FacilityTreatingSpecialty TreatingSpecialty { get => treatingSpecialty; set => treatingSpecialty = value; }
        public NewPerson AttendingPhysician { get => attendingPhysician; set => attendingPhysician = value; }
    }
}
