/*
 * Holds one action on an order: its text, release and signature statuses, its times, and who
 * provided, signed and verified it. Each person is kept both as a key string and as a person
 * object. Rows are folded per order key, so one action wraps one Order. The test shows a person
 * object stays null when its key is empty, even if a name column is filled.
 */
using System;

namespace BMS.VistaIntegration.Data
{
    public class OrderAction
    {
        /// <summary>
        /// The test shows this equals the row's IEN column, which is also the order key rows are
        /// folded by.
        /// </summary>
        private string orderId;
        private string orderText;
        private string providerId;
        private string releaseStatus;
        private string signatureStatus;
        private string signedById;
        private string verifyingClerkId;
        private string verifyingNurseId;
        private DateTime? dateTimeClerkVerified;
        private DateTime? dateTimeNurseVerified;
        private DateTime? dateTimeSigned;
        private DateTime? releaseDateTime;
        private DateTime dateTimeOrdered;
        /// <summary>
        /// The folded order; the test reads the item keys, order number, status, patient and
        /// location through it.
        /// </summary>
        private Order order;
        /// <summary>
        /// The test fills it from PROVIDER and PROVIDER_NAME, while the signer, given a name but no
        /// key, stays null.
        /// </summary>
        private NewPerson provider;
        private NewPerson signedBy;
        private NewPerson verifyingClerk;
        private NewPerson verifyingNurse;

        public string OrderId { get => orderId; set => orderId = value; }
        public string OrderText { get => orderText; set => orderText = value; }
        public string ProviderId { get => providerId; set => providerId = value; }
        public string ReleaseStatus { get => releaseStatus; set => releaseStatus = value; }
        public string SignatureStatus { get => signatureStatus; set => signatureStatus = value; }
        public string SignedById { get => signedById; set => signedById = value; }
        public string VerifyingClerkId { get => verifyingClerkId; set => verifyingClerkId = value; }
        public string VerifyingNurseId { get => verifyingNurseId; set => verifyingNurseId = value; }
        public DateTime? DateTimeClerkVerified { get => dateTimeClerkVerified; set => dateTimeClerkVerified = value; }
        public DateTime? DateTimeNurseVerified { get => dateTimeNurseVerified; set => dateTimeNurseVerified = value; }
        public DateTime? DateTimeSigned { get => dateTimeSigned; set => dateTimeSigned = value; }
        public DateTime? ReleaseDateTime { get => releaseDateTime; set => releaseDateTime = value; }
        // Left at its default when empty, unlike the other dates, which are set to null.
        public DateTime DateTimeOrdered { get => dateTimeOrdered; set => dateTimeOrdered = value; }
        public Order Order { get => order; set => order = value; }
        public NewPerson Provider { get => provider; set => provider = value; }
        public NewPerson SignedBy { get => signedBy; set => signedBy = value; }
        public NewPerson VerifyingClerk { get => verifyingClerk; set => verifyingClerk = value; }
        public NewPerson VerifyingNurse { get => verifyingNurse; set => verifyingNurse = value; }
    }
}
