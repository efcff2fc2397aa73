/*
 * Holds one movement of a patient: when it happened and when it was entered, who entered it, its
 * type, the ward and bed involved, and the key of its current admission. Each link is a key string
 * beside an optional object. Both times are plain DateTime, so a time that was not read carries
 * DateTime's default, which comparisons of times must allow for.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    public class PatientMovement
    {
        private string ien;
        private string enteredById;
        private string patientId;
        private string roomBedId;
        /// <summary>
        /// Kept as a key string; the MovementTransactionType enum here declares no values to map it
        /// to.
        /// </summary>
        private string transactionTypeId;
        private string typeOfMovementId;
        private string wardLocationId;
        private string currentAdmissionIen;
        /// <summary>
        /// Non-nullable, so an unread time stays at DateTime's default, as the list test shows for
        /// PatientMovementIen's time.
        /// </summary>
        private DateTime dateTime;
        private DateTime enteredOnDateTime;
        private NewPerson enteredBy;
        private Patient patient;
        private FacilityMovementType typeOfMovement;
        private WardLocation ward;
        private RoomBed bed;

        public string IEN { get => ien; set => ien = value; }
        public string EnteredById { get => enteredById; set => enteredById = value; }
        public string PatientId { get => patientId; set => patientId = value; }
        public string RoomBedId { get => roomBedId; set => roomBedId = value; }
        public string TransactionTypeId { get => transactionTypeId; set => transactionTypeId = value; }
        public string TypeOfMovementId { get => typeOfMovementId; set => typeOfMovementId = value; }
        public string WardLocationId { get => wardLocationId; set => wardLocationId = value; }
        public string CurrentAdmissionIen { get => currentAdmissionIen; set => currentAdmissionIen = value; }
        public DateTime DateTime { get => dateTime; set => dateTime = value; }
        public DateTime EnteredOnDateTime { get => enteredOnDateTime; set => enteredOnDateTime = value; }
        public NewPerson EnteredBy { get => enteredBy; set => enteredBy = value; }
        public Patient Patient { get => patient; set => patient = value; }
        public FacilityMovementType TypeOfMovement { get => typeOfMovement; set => typeOfMovement = value; }
        public WardLocation Ward { get => ward; set => ward = value; }
        public RoomBed Bed { get => bed; set => bed = value; }
    }
}
