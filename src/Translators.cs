/*
 * Turns the rows of a Caché data reader into BMS data objects. The generic Translate picks one
 * Translate_ method by the requested type. That method reads the reader to its end, copies named
 * columns through GetReaderValue (empty text becomes null), and returns a list together with the
 * key of the last row it read. Private helpers build nested patient, ward, bed-ward and hospital
 * objects from prefixed columns of the same current row, and return null when the key column is
 * empty. The bed, order action and patient movement readers merge repeated rows that share a key
 * into one object, collecting extra wards, dates or orderable items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data = BMS.VistaIntegration.Data;
using InterSystems.Data.CacheClient;

namespace BMS.VistaIntegration.Cache.Commands
{
    /// <summary>
    /// Holds no state; every member is static and works only on the reader passed in, so calls on
    /// different readers cannot affect each other.
    /// </summary>
    public class Translators
    {
        /// <summary>
        /// Compares typeof(T) with each supported type in turn. isBedHoldSupported only matters for
        /// RoomBed and PatientMovement. On a matched branch the `as IList&lt;T&gt;` cast succeeds,
        /// because the List returned is exactly an IList of T. A T of string reads cancelled order
        /// IENs. Any unlisted T gives result null and returns null.
        /// </summary>
        public static string Translate<T>(CacheDataReader reader, bool isBedHoldSupported, out IList<T> result) where T : class
        {
            // The "0" start value never reaches the caller. Every branch overwrites it through the
            // out argument, and each translator first resets it to null, so an empty reader
            // returns null rather than "0".
            string lastIen = "0";
            if (typeof(T) == typeof(Data.HospitalLocation))
            {
                result = Translate_HospitalLocation(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.WardLocation))
            {
                result = Translate_WardLocation(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.RoomBed))
            {
                result = Translate_RoomBed(reader, isBedHoldSupported, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.NewPerson))
            {
                result = Translate_NewPerson(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.Patient))
            {
                result = Translate_Patient(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.FacilityTreatingSpecialty))
            {
                result = Translate_FacilityTreatingSpecialty(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.FacilityMovementType))
            {
                result = Translate_FacilityMovementType(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.OrderableItem))
            {
                result = Translate_OrderableItem(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.Specialty))
            {
                result = Translate_Specialty(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.OrderStatus))
            {
                result = Translate_OrderStatus(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.MedicalCenterDivision))
            {
                result = Translate_MedicalCenterDivision(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.OrderAction))
            {
                result = Translate_OrderAction(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.PatientAppointment))
            {
                result = Translate_PatientAppointment(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.PatientMovement))
            {
                result = Translate_PatientMovement(reader, isBedHoldSupported, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.ScheduledAdmission))
            {
                result = Translate_ScheduledAdmission(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.WF.BedSwitch))
            {
                result = Translate_BedSwitch(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(string))
            {
                result = Translate_CancelledOrder(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.AdmittedPatient))
            {
                result = Translate_AdmittedPatient(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            if (typeof(T) == typeof(Data.PatientMovementIen))
            {
                result = Translate_PatientMovementIen(reader, out lastIen) as IList<T>;
                return lastIen;
            }
            result = null;
            return null;
        }
        
        /// <summary>
        /// Each row gives one location. Its ward is built from the same row's WARD_ columns, so
        /// both WardLocationId and WardLocation are null whenever WARD_IEN is empty.
        /// </summary>
        public static IList<Data.HospitalLocation> Translate_HospitalLocation(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.HospitalLocation>();
            Data.HospitalLocation newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.HospitalLocation();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                newItem.Abbreviation = GetReaderValue(reader["ABBREVIATION"].ToString());
                newItem.Telephone = GetReaderValue(reader["TELEPHONE"].ToString());
                newItem.WardLocationId = GetReaderValue(reader["WARD_IEN"].ToString());
                newItem.WardLocation = TranslateWard(reader);
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Each row is read only through the WARD_ columns. A row with an empty WARD_IEN gives null
        /// from TranslateWard and is skipped without moving lastIen.
        /// </summary>
        public static IList<Data.WardLocation> Translate_WardLocation(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.WardLocation>();
            Data.WardLocation newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = TranslateWard(reader);
                if (newItem == null)
                    continue;
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// A bed can span several rows, one per assignable ward or out-of-service date, so rows are
        /// merged by IEN. The first row for a bed sets its name, out-of-service flag and bed hold.
        /// Later rows add only ward IENs and dates not yet present. For example, rows (IEN 7, ward
        /// 20), (IEN 7, ward 21, date D) and (IEN 7, ward 20, date D) give one bed with wards 20
        /// and 21 and the single date D. The lookup scans the result list, so the work grows with
        /// the square of the bed count.
        /// </summary>
        public static IList<Data.RoomBed> Translate_RoomBed(CacheDataReader reader, bool isBedHoldSupported, out string lastIen)
        {
            var result = new List<Data.RoomBed>();
            Data.RoomBed newItem = null;
            Data.RoomBed existingItem = null;
            DateTime? outOfServiceDate = null;
            Data.WardLocation ward = null;
            lastIen = null;
            while (reader.Read())
            {
                // The date is parsed before the lookup so that both branches can use it.
                // DateTime.Parse throws FormatException on text it cannot read, which ends the
                // whole translation.
                if (!String.IsNullOrEmpty(reader["OUT_OF_SERVICE_DATE"].ToString()))
                    outOfServiceDate = DateTime.Parse(GetReaderValue(reader["OUT_OF_SERVICE_DATE"].ToString()));
                else
                    outOfServiceDate = null;
                // The lambda reads the reader's current row. That is correct here only because
                // FirstOrDefault runs it at once, before the next Read.
                existingItem = result.Where(a => a.IEN == GetReaderValue(reader["IEN"].ToString())).FirstOrDefault();
                if (existingItem != null)
                {
                    if (existingItem.WardsWhichCanAssign == null)
                        existingItem.WardsWhichCanAssign = new List<string>();
                    if (existingItem.Wards == null)
                        existingItem.Wards = new List<Data.WardLocation>();
                    if (existingItem.OutOfServiceDates == null)
                        existingItem.OutOfServiceDates = new List<DateTime>();
                    // Wards are deduplicated on WARD_IEN. An empty WARD_IEN gives a null ward from
                    // TranslateWard, so nothing is added.
                    if (!existingItem.WardsWhichCanAssign.Contains(GetReaderValue(reader["WARD_IEN"].ToString())))
                    {
                        ward = TranslateWard(reader);
                        if (ward != null)
                        {
                            existingItem.WardsWhichCanAssign.Add(ward.IEN);
                            existingItem.Wards.Add(ward);
                        }
                    }
                    // Dates are compared by exact value, so two times on the same day are both
                    // kept.
                    if (outOfServiceDate.HasValue && !existingItem.OutOfServiceDates.Contains(outOfServiceDate.Value))
                        existingItem.OutOfServiceDates.Add(outOfServiceDate.Value);
                    lastIen = existingItem.IEN;
                }
                else
                {
                    newItem = new Data.RoomBed();
                    newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                    newItem.Name = GetReaderValue(reader["NAME"].ToString());
                    // Only the text "1" marks the bed out of service. Empty, "0" or any other text
                    // gives false.
                    newItem.CurrentlyOutOfService = GetReaderValue(reader["CURRENTLY_OUTOFSERVICE"].ToString()) == "1";
                    if (newItem.WardsWhichCanAssign == null)
                        newItem.WardsWhichCanAssign = new List<string>();
                    if (newItem.Wards == null)
                        newItem.Wards = new List<Data.WardLocation>();
                    if (newItem.OutOfServiceDates == null)
                        newItem.OutOfServiceDates = new List<DateTime>();
                    if (outOfServiceDate.HasValue)
                        newItem.OutOfServiceDates.Add(outOfServiceDate.Value);
                    ward = TranslateWard(reader);
                    if (ward != null)
                    {
                        newItem.WardsWhichCanAssign.Add(ward.IEN);
                        newItem.Wards.Add(ward);
                    }
                    // The BED_HOLD columns are read only when isBedHoldSupported is true.
                    // Otherwise BedHoldPatientIen and BedHoldStartDate are left as the new RoomBed
                    // has them.
                    if (isBedHoldSupported)
                    {
                        newItem.BedHoldPatientIen = GetReaderValue(reader["BED_HOLD"].ToString());
                        newItem.BedHoldStartDate = !String.IsNullOrEmpty(reader["BED_HOLD_DATE"].ToString()) ? (DateTime?)DateTime.Parse(GetReaderValue(reader["BED_HOLD_DATE"].ToString())) : null;
                    }
                    result.Add(newItem);
                    // Both branches set lastIen, so after merged rows it still names the bed of
                    // the final row read.
                    lastIen = newItem.IEN;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the PATIENT-prefixed columns through TranslatePatient rather than an IEN column.
        /// Rows with an empty PATIENT are dropped and leave lastIen unchanged.
        /// </summary>
        public static IList<Data.Patient> Translate_Patient(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.Patient>();
            Data.Patient newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = TranslatePatient(reader);
                if (newItem != null)
                {
                    lastIen = newItem.IEN;
                    result.Add(newItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Copies each row one to one. A row with an empty IEN is still added, with a null IEN, so
        /// lastIen can end as null even after rows were read.
        /// </summary>
        public static IList<Data.NewPerson> Translate_NewPerson(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.NewPerson>();
            Data.NewPerson newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.NewPerson();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// SPECIALTY is kept only as an id; no Specialty object is built for it.
        /// </summary>
        public static IList<Data.FacilityTreatingSpecialty> Translate_FacilityTreatingSpecialty(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.FacilityTreatingSpecialty>();
            Data.FacilityTreatingSpecialty newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.FacilityTreatingSpecialty();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                newItem.SpecialtyId = GetReaderValue(reader["SPECIALTY"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// ACTIVE is true only for the text "1".
        /// </summary>
        public static IList<Data.FacilityMovementType> Translate_FacilityMovementType(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.FacilityMovementType>();
            Data.FacilityMovementType newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.FacilityMovementType();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                newItem.Active = GetReaderValue(reader["ACTIVE"].ToString()) == "1";
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// INACTIVATED is kept as raw text and is not parsed into a date or a flag.
        /// </summary>
        public static IList<Data.OrderableItem> Translate_OrderableItem(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.OrderableItem>();
            Data.OrderableItem newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.OrderableItem();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                newItem.DisplayGroupId = GetReaderValue(reader["DISPLAY_GROUP"].ToString());
                newItem.Inactivated = GetReaderValue(reader["INACTIVATED"].ToString());
                newItem.PackageName = GetReaderValue(reader["PACKAGE_NAME"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Same one-row-per-item copy as the other simple readers; no merging, and empty IEN or
        /// NAME become null.
        /// </summary>
        public static IList<Data.Specialty> Translate_Specialty(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.Specialty>();
            Data.Specialty newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.Specialty();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        public static IList<Data.OrderStatus> Translate_OrderStatus(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.OrderStatus>();
            Data.OrderStatus newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.OrderStatus();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// FACILITY_NUMBER stays text, so leading zeros or letters are kept as returned.
        /// </summary>
        public static IList<Data.MedicalCenterDivision> Translate_MedicalCenterDivision(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.MedicalCenterDivision>();
            Data.MedicalCenterDivision newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.MedicalCenterDivision();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                newItem.FacilityNumber = GetReaderValue(reader["FACILITY_NUMBER"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// One order can come back as several rows, one per orderable item, so rows are merged on
        /// the IEN column, which becomes both Order.IEN and OrderId. The first row fills in the
        /// order, its people and its dates. Each later row with the same IEN only adds its
        /// ORDERABLE_ITEM if that item is not already listed. For example, rows (IEN 40, item 3),
        /// (IEN 40, item 5) and (IEN 40, item 3) leave the order with items 3 and 5.
        /// </summary>
        public static IList<Data.OrderAction> Translate_OrderAction(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.OrderAction>();
            Data.OrderAction newItem = null;
            Data.OrderAction existingItem = null;
            lastIen = null;
            while (reader.Read())
            {
                existingItem = result.Where(a => a.OrderId == GetReaderValue(reader["IEN"].ToString())).FirstOrDefault();
                if (existingItem != null)
                {
                    if (existingItem.Order.OrderOrderableItemIds == null)
                        existingItem.Order.OrderOrderableItemIds = new List<string>();
                    if (!existingItem.Order.OrderOrderableItemIds.Contains(GetReaderValue(reader["ORDERABLE_ITEM"].ToString())))
                        existingItem.Order.OrderOrderableItemIds.Add(GetReaderValue(reader["ORDERABLE_ITEM"].ToString()));
                    lastIen = existingItem.OrderId;
                }
                else
                {
                    newItem = new Data.OrderAction();
                    newItem.Order = new Data.Order();
                    // Each date column follows one rule: empty or missing becomes null, and
                    // anything else goes through DateTime.Parse, which throws on text it cannot
                    // read.
                    newItem.Order.DC_Date = String.IsNullOrEmpty(GetReaderValue(reader["DC_DATE"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DC_DATE"].ToString()));
                    newItem.Order.DisplayGroupId = GetReaderValue(reader["DISPLAY_GROUP"].ToString());
                    newItem.Order.HospitalLocationId = GetReaderValue(reader["HOSPITAL_LOCATION_IEN"].ToString());
                    // TranslateHospital reads the HOSPITAL_LOCATION_ columns but takes the
                    // hospital's ward from this row's WARD_ columns.
                    newItem.Order.HospitalLocation = TranslateHospital(reader);
                    newItem.Order.IEN = GetReaderValue(reader["IEN"].ToString());
                    newItem.Order.LastActivityDate = String.IsNullOrEmpty(reader["DATE_OF_LAST_ACTIVITY"].ToString()) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DATE_OF_LAST_ACTIVITY"].ToString()));
                    newItem.Order.OrderNumber = GetReaderValue(reader["ORDER_"].ToString());
                    if (newItem.Order.OrderOrderableItemIds == null)
                        newItem.Order.OrderOrderableItemIds = new List<string>();
                    newItem.Order.OrderOrderableItemIds.Add(GetReaderValue(reader["ORDERABLE_ITEM"].ToString()));
                    newItem.Order.PatientId = GetReaderValue(reader["PATIENT"].ToString());
                    // When PATIENT is empty, both PatientId and Patient are null.
                    newItem.Order.Patient = TranslatePatient(reader);
                    newItem.Order.StartDate = String.IsNullOrEmpty(GetReaderValue(reader["START_DATE"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["START_DATE"].ToString()));
                    newItem.Order.StopDate = String.IsNullOrEmpty(GetReaderValue(reader["STOP_DATE"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["STOP_DATE"].ToString()));
                    newItem.Order.StatusId = GetReaderValue(reader["STATUS"].ToString());
                    // Each reference object is built from an id column and a name column, then
                    // dropped when the id is empty, so a name without an id is discarded. The
                    // provider, signer, clerk and nurse below follow the same pattern.
                    newItem.Order.OrderStatus = new Data.OrderStatus { IEN = GetReaderValue(reader["STATUS"].ToString()), Name = GetReaderValue(reader["STATUS_NAME"].ToString()) };
                    if (String.IsNullOrEmpty(newItem.Order.OrderStatus.IEN))
                        newItem.Order.OrderStatus = null;
                    newItem.DateTimeClerkVerified = String.IsNullOrEmpty(GetReaderValue(reader["DATE_CLERK_VERIFIED"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DATE_CLERK_VERIFIED"].ToString()));
                    newItem.DateTimeNurseVerified = String.IsNullOrEmpty(GetReaderValue(reader["DATE_NURSE_VERIFIED"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DATE_NURSE_VERIFIED"].ToString()));
                    // DateTimeOrdered is assigned only when present. Otherwise it keeps the value
                    // the new OrderAction starts with.
                    if (!String.IsNullOrEmpty(GetReaderValue(reader["DATE_ORDERED"].ToString())))
                        newItem.DateTimeOrdered = DateTime.Parse(GetReaderValue(reader["DATE_ORDERED"].ToString()));
                    newItem.DateTimeSigned = String.IsNullOrEmpty(GetReaderValue(reader["DATE_SIGNED"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DATE_SIGNED"].ToString()));
                    // OrderId must equal Order.IEN, because the merge lookup above compares
                    // OrderId with the IEN column.
                    newItem.OrderId = newItem.Order.IEN;
                    newItem.OrderText = GetReaderValue(reader["ORDER_TEXT"].ToString());
                    newItem.ProviderId = GetReaderValue(reader["PROVIDER"].ToString());
                    newItem.Provider = new Data.NewPerson { IEN = GetReaderValue(reader["PROVIDER"].ToString()), Name = GetReaderValue(reader["PROVIDER_NAME"].ToString()) };
                    if (String.IsNullOrEmpty(newItem.Provider.IEN))
                        newItem.Provider = null;
                    newItem.ReleaseDateTime = String.IsNullOrEmpty(GetReaderValue(reader["RELEASE_DATE"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["RELEASE_DATE"].ToString()));
                    newItem.ReleaseStatus = GetReaderValue(reader["RELEASE_STATUS"].ToString());
                    newItem.SignatureStatus = GetReaderValue(reader["SIGNATURE_STATUS"].ToString());
                    newItem.SignedById = GetReaderValue(reader["SIGNED_BY"].ToString());
                    newItem.SignedBy = new Data.NewPerson { IEN = GetReaderValue(reader["SIGNED_BY"].ToString()), Name = GetReaderValue(reader["SIGNED_BY_NAME"].ToString()) };
                    if (String.IsNullOrEmpty(newItem.SignedBy.IEN))
                        newItem.SignedBy = null;
                    newItem.VerifyingClerkId = GetReaderValue(reader["VERIFYING_CLERK"].ToString());
                    newItem.VerifyingClerk = new Data.NewPerson { IEN = GetReaderValue(reader["VERIFYING_CLERK"].ToString()), Name = GetReaderValue(reader["VERIFYING_CLERK_NAME"].ToString()) };
                    if (String.IsNullOrEmpty(newItem.VerifyingClerk.IEN))
                        newItem.VerifyingClerk = null;
                    newItem.VerifyingNurseId = GetReaderValue(reader["VERIFYING_NURSE"].ToString());
                    newItem.VerifyingNurse = new Data.NewPerson { IEN = GetReaderValue(reader["VERIFYING_NURSE"].ToString()), Name = GetReaderValue(reader["VERIFYING_NURSE_NAME"].ToString()) };
                    if (String.IsNullOrEmpty(newItem.VerifyingNurse.IEN))
                        newItem.VerifyingNurse = null;
                    lastIen = newItem.Order.IEN;
                    result.Add(newItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Appointments are not merged; each row makes one entry.
        /// </summary>
        public static IList<Data.PatientAppointment> Translate_PatientAppointment(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.PatientAppointment>();
            Data.PatientAppointment newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.PatientAppointment();
                // AppointmentDateTime is left unset when the column is empty, and that unset value
                // still feeds lastIen below.
                if (!String.IsNullOrEmpty(GetReaderValue(reader["APPOINTMENT_DATETIME"].ToString())))
                    newItem.AppointmentDateTime = DateTime.Parse(GetReaderValue(reader["APPOINTMENT_DATETIME"].ToString()));
                newItem.CurrentStatus = GetReaderValue(reader["CURRENT_STATUS"].ToString());
                newItem.DateAppointmentMade = String.IsNullOrEmpty(GetReaderValue(reader["DATE_APPOINTMENT_MADE"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DATE_APPOINTMENT_MADE"].ToString()));
                newItem.HospitalLocationId = GetReaderValue(reader["HOSPITAL_LOCATION_IEN"].ToString());
                newItem.HospitalLocation = TranslateHospital(reader);
                newItem.PatientId = GetReaderValue(reader["PATIENT"].ToString());
                newItem.Patient = TranslatePatient(reader);
                newItem.Status = GetReaderValue(reader["STATUS"].ToString());
                newItem.TelephoneOfClinic = GetReaderValue(reader["TELEPHONE_OF_CLINIC"].ToString());
                // The key handed back is the ToString text of the appointment date and time, not
                // an IEN, so its format follows the current culture.
                lastIen = newItem.AppointmentDateTime.ToString();
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Works like the bed merge, keyed by movement IEN. Repeated rows for one movement only add
        /// the bed's extra assignable wards and out-of-service dates. The ward a movement points at
        /// comes from the WARD_ columns, while the wards a bed may be assigned to come from the RB_
        /// columns via TranslateRoomBedWard.
        /// </summary>
        public static IList<Data.PatientMovement> Translate_PatientMovement(CacheDataReader reader, bool isBedHoldSupported, out string lastIen)
        {
            var result = new List<Data.PatientMovement>();
            Data.PatientMovement newItem = null;
            Data.PatientMovement existingItem = null;
            DateTime? outOfServiceDate = null;
            Data.WardLocation ward = null;
            lastIen = null;
            while (reader.Read())
            {
                // The date comes from RB_OUT_OF_SERVICE_DATE, the bed's column set, not from
                // OUT_OF_SERVICE_DATE as in the RoomBed reader.
                if (!String.IsNullOrEmpty(GetReaderValue(reader["RB_OUT_OF_SERVICE_DATE"].ToString())))
                    outOfServiceDate = DateTime.Parse(GetReaderValue(reader["RB_OUT_OF_SERVICE_DATE"].ToString()));
                else
                    outOfServiceDate = null;
                existingItem = result.Where(a => a.IEN == GetReaderValue(reader["IEN"].ToString())).FirstOrDefault();
                // Merging needs both an earlier movement with this IEN and a bed on it; only the
                // bed's lists change in this branch.
                if (existingItem != null && existingItem.Bed != null)
                {
                    if (existingItem.Bed.OutOfServiceDates == null)
                        existingItem.Bed.OutOfServiceDates = new List<DateTime>();
                    if (existingItem.Bed.Wards == null)
                        existingItem.Bed.Wards = new List<Data.WardLocation>();
                    if (existingItem.Bed.WardsWhichCanAssign == null)
                        existingItem.Bed.WardsWhichCanAssign = new List<string>();
                    // Keyed on RB_WARD_IEN to match what TranslateRoomBedWard stores as the ward IEN.
                    if (!existingItem.Bed.WardsWhichCanAssign.Contains(GetReaderValue(reader["RB_WARD_IEN"].ToString())))
                    {
                        ward = TranslateRoomBedWard(reader);
                        if (ward != null)
                        {
                            existingItem.Bed.WardsWhichCanAssign.Add(ward.IEN);
                            existingItem.Bed.Wards.Add(ward);
                        }
                    }
                    if (outOfServiceDate.HasValue && !existingItem.Bed.OutOfServiceDates.Contains(outOfServiceDate.Value))
                        existingItem.Bed.OutOfServiceDates.Add(outOfServiceDate.Value);
                    lastIen = existingItem.IEN;
                }
                else
                {
                    newItem = new Data.PatientMovement();
                    // DATE_TIME and ENTERED_ON_DATETIME stay unset when empty, and an empty
                    // ENTERED_BY drops the EnteredBy object.
                    if (!String.IsNullOrEmpty(GetReaderValue(reader["DATE_TIME"].ToString())))
                        newItem.DateTime = DateTime.Parse(GetReaderValue(reader["DATE_TIME"].ToString()));
                    newItem.EnteredById = GetReaderValue(reader["ENTERED_BY"].ToString());
                    newItem.EnteredBy = new Data.NewPerson { IEN = GetReaderValue(reader["ENTERED_BY"].ToString()), Name = GetReaderValue(reader["ENTERED_BY_NAME"].ToString()) };
                    if (String.IsNullOrEmpty(newItem.EnteredBy.IEN))
                        newItem.EnteredBy = null;
                    if (!String.IsNullOrEmpty(GetReaderValue(reader["ENTERED_ON_DATETIME"].ToString())))
                        newItem.EnteredOnDateTime = DateTime.Parse(GetReaderValue(reader["ENTERED_ON_DATETIME"].ToString()));
                    newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                    newItem.PatientId = GetReaderValue(reader["PATIENT"].ToString());
                    newItem.Patient = TranslatePatient(reader);
                    // RoomBedId keeps the RB_IEN value even though Bed itself is cleared further
                    // down when that id is empty.
                    newItem.RoomBedId = GetReaderValue(reader["RB_IEN"].ToString());
                    newItem.TransactionTypeId = GetReaderValue(reader["TRANSACTION_ID"].ToString());
                    newItem.TypeOfMovementId = GetReaderValue(reader["TYPE_OF_MOVEMENT"].ToString());
                    newItem.TypeOfMovement = new Data.FacilityMovementType();
                    newItem.TypeOfMovement.IEN = GetReaderValue(reader["TYPE_OF_MOVEMENT"].ToString());
                    newItem.TypeOfMovement.Name = GetReaderValue(reader["TYPE_OF_MOVEMENT_NAME"].ToString());
                    // A movement type name without an id is discarded along with the object.
                    if (String.IsNullOrEmpty(newItem.TypeOfMovement.IEN))
                        newItem.TypeOfMovement = null;
                    newItem.WardLocationId = GetReaderValue(reader["WARD_IEN"].ToString());
                    // The movement's own ward comes from the WARD_ columns; a null result leaves
                    // Ward null while WardLocationId is also null.
                    newItem.Ward = TranslateWard(reader);
                    newItem.Bed = new Data.RoomBed();
                    newItem.Bed.IEN = GetReaderValue(reader["RB_IEN"].ToString());
                    newItem.Bed.Name = GetReaderValue(reader["RB_NAME"].ToString());
                    // Bed-hold fields are read only when isBedHoldSupported is true, the same gate
                    // the RoomBed reader uses.
                    if (isBedHoldSupported)
                    {
                        newItem.Bed.BedHoldPatientIen = GetReaderValue(reader["BED_HOLD"].ToString());
                        newItem.Bed.BedHoldStartDate = !String.IsNullOrEmpty(GetReaderValue(reader["BED_HOLD_DATE"].ToString())) ? (DateTime?)DateTime.Parse(GetReaderValue(reader["BED_HOLD_DATE"].ToString())) : null;
                    }
                    // RB_OUT_OF_SERVICE uses the same "1" test as CURRENTLY_OUTOFSERVICE in the
                    // RoomBed reader.
                    newItem.Bed.CurrentlyOutOfService = GetReaderValue(reader["RB_OUT_OF_SERVICE"].ToString()) == "1";
                    if (newItem.Bed.OutOfServiceDates == null)
                        newItem.Bed.OutOfServiceDates = new List<DateTime>();
                    if (newItem.Bed.Wards == null)
                        newItem.Bed.Wards = new List<Data.WardLocation>();
                    if (newItem.Bed.WardsWhichCanAssign == null)
                        newItem.Bed.WardsWhichCanAssign = new List<string>();
                    if (outOfServiceDate.HasValue)
                        newItem.Bed.OutOfServiceDates.Add(outOfServiceDate.Value);
                    ward = TranslateRoomBedWard(reader);
                    if (ward != null)
                    {
                        newItem.Bed.WardsWhichCanAssign.Add(ward.IEN);
                        newItem.Bed.Wards.Add(ward);
                    }
                    // The bed and its lists are built first and then discarded here when RB_IEN is
                    // empty. A movement with no bed therefore has Bed null, and the row's bed ward
                    // and dates are dropped with it.
                    if (String.IsNullOrEmpty(newItem.Bed.IEN))
                        newItem.Bed = null;
                    newItem.CurrentAdmissionIen = GetReaderValue(reader["CURRENT_ADMISSION"].ToString());
                    lastIen = newItem.IEN;
                    result.Add(newItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Each row makes one admission, with no merging. The nested division, patient, provider,
        /// scheduler, specialty and ward each become null when their id column is empty.
        /// </summary>
        public static IList<Data.ScheduledAdmission> Translate_ScheduledAdmission(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.ScheduledAdmission>();
            Data.ScheduledAdmission newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.ScheduledAdmission();
                newItem.AdmittingDiagnosis = GetReaderValue(reader["ADMITTING_DIAGNOSIS"].ToString());
                newItem.CancelledById = GetReaderValue(reader["CANCELLED_BY"].ToString());
                newItem.DateTimeCancelled = String.IsNullOrEmpty(GetReaderValue(reader["DATETIME_CANCELLED"].ToString())) ? (DateTime?)null : DateTime.Parse(GetReaderValue(reader["DATETIME_CANCELLED"].ToString()));
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                // An empty value gives null. int.Parse throws on anything that is not a whole
                // number, such as "3.5", which aborts the read.
                newItem.LengthOfStayExpected = String.IsNullOrEmpty(GetReaderValue(reader["LENGTH_OF_STAY_EXPECTED"].ToString())) ? (int?)null : int.Parse(GetReaderValue(reader["LENGTH_OF_STAY_EXPECTED"].ToString()));
                newItem.MedicalCenterDivisionId = GetReaderValue(reader["DIVISION"].ToString());
                newItem.MedicalCenterDivision = new Data.MedicalCenterDivision();
                newItem.MedicalCenterDivision.IEN = GetReaderValue(reader["DIVISION"].ToString());
                newItem.MedicalCenterDivision.Name = GetReaderValue(reader["DIVISION_NAME"].ToString());
                if (String.IsNullOrEmpty(newItem.MedicalCenterDivision.IEN))
                    newItem.MedicalCenterDivision = null;
                newItem.PatientId = GetReaderValue(reader["PATIENT"].ToString());
                newItem.Patient = TranslatePatient(reader);
                newItem.ProviderId = GetReaderValue(reader["PROVIDER"].ToString());
                newItem.Provider = new Data.NewPerson { IEN = GetReaderValue(reader["PROVIDER"].ToString()), Name = GetReaderValue(reader["PROVIDER_NAME"].ToString()) };
                if (String.IsNullOrEmpty(newItem.Provider.IEN))
                    newItem.Provider = null;
                // ReservationDateTime is assigned only when present and otherwise keeps its
                // initial value.
                if (!String.IsNullOrEmpty(GetReaderValue(reader["RESERVATION_DATETIME"].ToString())))
                    newItem.ReservationDateTime = DateTime.Parse(GetReaderValue(reader["RESERVATION_DATETIME"].ToString()));
                newItem.SchedulerId = GetReaderValue(reader["SCHEDULER"].ToString());
                newItem.Scheduler = new Data.NewPerson { IEN = GetReaderValue(reader["SCHEDULER"].ToString()), Name = GetReaderValue(reader["SCHEDULER_NAME"].ToString()) };
                if (String.IsNullOrEmpty(newItem.Scheduler.IEN))
                    newItem.Scheduler = null;
                newItem.Surgery = GetReaderValue(reader["SURGERY"].ToString());
                newItem.TreatingSpecialtyId = GetReaderValue(reader["TREATING_SPECIALTY"].ToString());
                newItem.TreatingSpecialty = new Data.FacilityTreatingSpecialty();
                newItem.TreatingSpecialty.IEN = GetReaderValue(reader["TREATING_SPECIALTY"].ToString());
                newItem.TreatingSpecialty.Name = GetReaderValue(reader["TREATING_SPECIALTY_NAME"].ToString());
                if (String.IsNullOrEmpty(newItem.TreatingSpecialty.IEN))
                    newItem.TreatingSpecialty = null;
                newItem.WardLocationId = GetReaderValue(reader["WARD_IEN"].ToString());
                newItem.Ward = TranslateWard(reader);
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Copies IEN, ROOMBED and WARD_LOCATION as plain ids; no bed or ward objects are built.
        /// The key property here is Ien, and it also feeds lastIen.
        /// </summary>
        public static IList<Data.WF.BedSwitch> Translate_BedSwitch(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.WF.BedSwitch>();
            Data.WF.BedSwitch newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.WF.BedSwitch();
                newItem.Ien = GetReaderValue(reader["IEN"].ToString());
                newItem.RoomBedIen = GetReaderValue(reader["ROOMBED"].ToString());
                newItem.WardIen = GetReaderValue(reader["WARD_LOCATION"].ToString());
                lastIen = newItem.Ien;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Chosen by Translate when T is string. Each row yields only its IEN text, which is still
        /// added even when it is null because the IEN was empty.
        /// </summary>
        public static IList<string> Translate_CancelledOrder(CacheDataReader reader, out string lastIen)
        {
            var result = new List<string>();
            string newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = GetReaderValue(reader["IEN"].ToString());
                lastIen = newItem;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// The current admission and movement are kept as ids. The SSN column passes through GetSsn
        /// for hyphen formatting.
        /// </summary>
        public static IList<Data.AdmittedPatient> Translate_AdmittedPatient(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.AdmittedPatient>();
            Data.AdmittedPatient newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.AdmittedPatient();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                newItem.Name = GetReaderValue(reader["NAME"].ToString());
                newItem.SSN = GetSsn(GetReaderValue(reader["SOCIAL_SECURITY_NUMBER"].ToString()));
                newItem.AdmissionIen = GetReaderValue(reader["CURRENT_ADMISSION"].ToString());
                newItem.MovementIen = GetReaderValue(reader["CURRENT_MOVEMENT"].ToString());
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Keeps only IEN and DATE_TIME per row; DateTime stays unset when DATE_TIME is empty.
        /// </summary>
        public static IList<Data.PatientMovementIen> Translate_PatientMovementIen(CacheDataReader reader, out string lastIen)
        {
            var result = new List<Data.PatientMovementIen>();
            Data.PatientMovementIen newItem = null;
            lastIen = null;
            while (reader.Read())
            {
                newItem = new Data.PatientMovementIen();
                newItem.IEN = GetReaderValue(reader["IEN"].ToString());
                if (!String.IsNullOrEmpty(GetReaderValue(reader["DATE_TIME"].ToString())))
                    newItem.DateTime = DateTime.Parse(GetReaderValue(reader["DATE_TIME"].ToString()));
                lastIen = newItem.IEN;
                result.Add(newItem);
            }
            return result;
        }

        #region Utilities

        /// <summary>
        /// Builds a patient from the current row for the patient, order, appointment, movement and
        /// scheduled admission readers. It returns null when PATIENT is empty, before any other
        /// column is read.
        /// </summary>
        private static Data.Patient TranslatePatient(CacheDataReader reader)
        {
            var patient = new Data.Patient();
            patient.IEN = GetReaderValue(reader["PATIENT"].ToString());
            if (String.IsNullOrEmpty(patient.IEN))
                return null;
            patient.Name = GetReaderValue(reader["PATIENT_NAME"].ToString());
            // On failure DateTime.TryParse sets its out value to DateTime.MinValue, so the
            // DateTime.Now start value is always replaced. An empty or unreadable birth date ends
            // up as MinValue.
            DateTime dateOfBirth = DateTime.Now;
            DateTime.TryParse(GetReaderValue(reader["PATIENT_DATE_OF_BIRTH"].ToString()), out dateOfBirth);
            patient.DateOfBirth = dateOfBirth;
            patient.Name1U4N = GetReaderValue(reader["f1U4N"].ToString());
            patient.Sex = null;
            // Only the first character is kept, so "MALE" and "M" both give 'M'.
            if (!String.IsNullOrEmpty(GetReaderValue(reader["PATIENT_SEX"].ToString())))
                patient.Sex = char.Parse(GetReaderValue(reader["PATIENT_SEX"].ToString()).Substring(0, 1));
            patient.SocialSecurityNumber = GetSsn(GetReaderValue(reader["SOCIAL_SECURITY_NUMBER"].ToString()));
            patient.TreatingSpecialtyId = GetReaderValue(reader["PATIENT_TREATING_SPECIALTY"].ToString());
            patient.TreatingSpecialty = new Data.FacilityTreatingSpecialty();
            patient.TreatingSpecialty.IEN = GetReaderValue(reader["PATIENT_TREATING_SPECIALTY"].ToString());
            patient.TreatingSpecialty.Name = GetReaderValue(reader["PATIENT_TREATING_SPECIALTY_NAME"].ToString());
            // A specialty name without an id is discarded with the object, the same rule the other
            // nested references use.
            if (String.IsNullOrEmpty(patient.TreatingSpecialty.IEN))
                patient.TreatingSpecialty = null;
            // int.Parse throws on text that is not a whole number, which stops the whole
            // translation.
            patient.ServiceConnectedPercentage = !String.IsNullOrEmpty(GetReaderValue(reader["SERVICE_CONNECTED_PERCENTAGE"].ToString())) ? (int?)int.Parse(GetReaderValue(reader["SERVICE_CONNECTED_PERCENTAGE"].ToString())) : null;
            patient.AdmittingDiagnosis = GetReaderValue(reader["DIAGNOSIS"].ToString());
            patient.AttendingPhysician = new Data.NewPerson();
            patient.AttendingPhysician.IEN = GetReaderValue(reader["PATIENT_ATTENDING_PHYSICIAN"].ToString());
            patient.AttendingPhysician.Name = GetReaderValue(reader["PATIENT_ATTENDING_PHYSICIAN_NAME"].ToString());
            // An attending physician with no id gives a null AttendingPhysician.
            if (String.IsNullOrEmpty(patient.AttendingPhysician.IEN))
                patient.AttendingPhysician = null;
            return patient;
        }

        /// <summary>
        /// Formats a digit string as XXX-XX-XXXX. The second Insert counts the first hyphen, so
        /// "123456789" becomes "123-456789" and then "123-45-6789". Null, and values shorter than
        /// five characters, come back unchanged.
        /// </summary>
        private static String GetSsn(String value)
        {
            if (value == null || value.Length < 5)
                return value;
            return value.Insert(3, "-").Insert(6, "-");
        }

        /// <summary>
        /// Shared by every reader that describes a row's own ward. It returns null when WARD_IEN is
        /// empty, so callers can skip the row or leave the ward null.
        /// </summary>
        private static Data.WardLocation TranslateWard(CacheDataReader reader)
        {
            var ward = new Data.WardLocation();
            ward.IEN = GetReaderValue(reader["WARD_IEN"].ToString());
            if (String.IsNullOrEmpty(ward.IEN))
                return null;
            ward.Name = GetReaderValue(reader["WARD_NAME"].ToString());
            ward.IsCurrentlyOutOfService = GetReaderValue(reader["WARD_CURRENTLY_OUTOFSERVICE"].ToString()) == "1";
            ward.SpecialtyId = GetReaderValue(reader["WARD_SPECIALTY_IEN"].ToString());
            ward.Specialty = new Data.Specialty();
            ward.Specialty.IEN = GetReaderValue(reader["WARD_SPECIALTY_IEN"].ToString());
            ward.Specialty.Name = GetReaderValue(reader["WARD_SPECIALTY_NAME"].ToString());
            // A ward specialty name without an id is discarded.
            if (String.IsNullOrEmpty(ward.Specialty.IEN))
                ward.Specialty = null;
            return ward;
        }

        /// <summary>
        /// Does the same job as TranslateWard over the RB_ columns, describing a ward a bed can be
        /// assigned to. The out-of-service column here is RB_WARD_OUT_OF_SERVICE, and only "1"
        /// counts as out of service.
        /// </summary>
        private static Data.WardLocation TranslateRoomBedWard(CacheDataReader reader)
        {
            var ward = new Data.WardLocation();
            ward.IEN = GetReaderValue(reader["RB_WARD_IEN"].ToString());
            if (String.IsNullOrEmpty(ward.IEN))
                return null;
            ward.Name = GetReaderValue(reader["RB_WARD_NAME"].ToString());
            ward.IsCurrentlyOutOfService = GetReaderValue(reader["RB_WARD_OUT_OF_SERVICE"].ToString()) == "1";
            ward.SpecialtyId = GetReaderValue(reader["RB_WARD_SPECIALTY_IEN"].ToString());
            ward.Specialty = new Data.Specialty();
            ward.Specialty.IEN = GetReaderValue(reader["RB_WARD_SPECIALTY_IEN"].ToString());
            ward.Specialty.Name = GetReaderValue(reader["RB_WARD_SPECIALTY_NAME"].ToString());
            if (String.IsNullOrEmpty(ward.Specialty.IEN))
                ward.Specialty = null;
            return ward;
        }

        /// <summary>
        /// Reads the HOSPITAL_LOCATION_ columns and returns null when HOSPITAL_LOCATION_IEN is
        /// empty. The nested ward comes from the WARD_ columns, so it is the same ward
        /// TranslateWard would report for this row.
        /// </summary>
        private static Data.HospitalLocation TranslateHospital(CacheDataReader reader)
        {
            var hospital = new Data.HospitalLocation();
            hospital.IEN = GetReaderValue(reader["HOSPITAL_LOCATION_IEN"].ToString());
            if (String.IsNullOrEmpty(hospital.IEN))
                return null;
            hospital.Name = GetReaderValue(reader["HOSPITAL_LOCATION_NAME"].ToString());
            hospital.Abbreviation = GetReaderValue(reader["HOSPITAL_LOCATION_ABBREVIATION"].ToString());
            hospital.Telephone = GetReaderValue(reader["HOSPITAL_LOCATION_TELEPHONE"].ToString());
            hospital.WardLocationId = GetReaderValue(reader["WARD_IEN"].ToString());
            hospital.WardLocation = TranslateWard(reader);
            return hospital;
        }

        /// <summary>
        /// Turns the empty string into null and returns any other text unchanged, whitespace
        /// included. Reader values go through ToString first, and DBNull prints as an empty string,
        /// so a database null also becomes null here.
        /// </summary>
        private static String GetReaderValue(String value)
        {
            if (value == String.Empty)
                return null;
            return value;
        }

        #endregion
    }
}
