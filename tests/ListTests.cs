/*
 * Checks that, for each flat record type and for plain strings, the generic translator turns every
 * row into one item in row order and returns the last row's key. It then checks that an unlisted
 * type and an empty reader give different results. Rows.Reader takes a caret-separated column list
 * followed by rows of name=value pairs, and a row may leave columns out.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class ListTests
    {
        [Fact]
        public void PlainListsTranslateEachRowAndReturnTheLastKey()
        {
            // Returns 2, the last row's IEN rather than a count; row order is kept, so index 1 is
            // the second row.
            Assert.Equal("2", Translators.Translate<Data.NewPerson>(Rows.Reader("IEN^NAME", "IEN=1^NAME=WHO,DR", "IEN=2^NAME=CLERK,A"), true, out IList<Data.NewPerson> people));
            Assert.Equal("CLERK,A", people[1].Name);

            Assert.Equal("6", Translators.Translate<Data.Specialty>(Rows.Reader("IEN^NAME", "IEN=5^NAME=SURGERY", "IEN=6^NAME=MEDICINE"), true, out IList<Data.Specialty> specialties));
            Assert.Equal("SURGERY", specialties[0].Name);

            // The second row leaves out SPECIALTY; only the first row's value is checked.
            Assert.Equal("21", Translators.Translate<Data.FacilityTreatingSpecialty>(Rows.Reader("IEN^NAME^SPECIALTY", "IEN=20^NAME=CARDIOLOGY^SPECIALTY=6", "IEN=21^NAME=GENERAL"), true, out IList<Data.FacilityTreatingSpecialty> treating));
            Assert.Equal("6", treating[0].SpecialtyId);

            Assert.Equal("9002", Translators.Translate<Data.OrderableItem>(Rows.Reader("IEN^NAME^DISPLAY_GROUP^INACTIVATED^PACKAGE_NAME",
                "IEN=9001^NAME=CBC^DISPLAY_GROUP=11^INACTIVATED=2025-01-01^PACKAGE_NAME=LAB", "IEN=9002^NAME=CHEST X-RAY"), true, out IList<Data.OrderableItem> items));
            Assert.Equal(new[] { "11", "2025-01-01", "LAB" }, new[] { items[0].DisplayGroupId, items[0].Inactivated, items[0].PackageName });

            Assert.Equal("7", Translators.Translate<Data.OrderStatus>(Rows.Reader("IEN^NAME", "IEN=6^NAME=ACTIVE", "IEN=7^NAME=PENDING"), true, out IList<Data.OrderStatus> statuses));
            Assert.Equal("ACTIVE", statuses[0].Name);

            Assert.Equal("3", Translators.Translate<Data.MedicalCenterDivision>(Rows.Reader("IEN^NAME^FACILITY_NUMBER", "IEN=2^NAME=MAIN^FACILITY_NUMBER=500", "IEN=3^NAME=ANNEX"), true, out IList<Data.MedicalCenterDivision> divisions));
            Assert.Equal("500", divisions[0].FacilityNumber);

            // Column names differ from property names here: ROOMBED fills RoomBedIen and
            // WARD_LOCATION fills WardIen.
            Assert.Equal("71", Translators.Translate<Data.WF.BedSwitch>(Rows.Reader("IEN^ROOMBED^WARD_LOCATION", "IEN=70^ROOMBED=101^WARD_LOCATION=10", "IEN=71^ROOMBED=102"), true, out IList<Data.WF.BedSwitch> switches));
            Assert.Equal(new[] { "101", "10" }, new[] { switches[0].RoomBedIen, switches[0].WardIen });

            // For string, the items are the IEN values themselves, so the list equals the keys
            // read, in order.
            Assert.Equal("501", Translators.Translate<string>(Rows.Reader("IEN", "IEN=500", "IEN=501"), true, out IList<string> cancelled));
            Assert.Equal(new[] { "500", "501" }, cancelled);

            // The second row has no DATE_TIME, and its non-nullable time falls back to the default
            // instead of failing.
            Assert.Equal("901", Translators.Translate<Data.PatientMovementIen>(Rows.Reader("IEN^DATE_TIME", "IEN=900^DATE_TIME=2026-03-01 08:30", "IEN=901"), true, out IList<Data.PatientMovementIen> movements));
            Assert.Equal(new DateTime(2026, 3, 1, 8, 30, 0), movements[0].DateTime);
            Assert.Equal(default(DateTime), movements[1].DateTime);
        }

        [Fact]
        public void DispatchGivesNullForAnUnlistedTypeAndNullKeyForNoRows()
        {
            // Order is not among the translated types, so both the key and the list come back null
            // rather than an empty list.
            Assert.Null(Translators.Translate<Data.Order>(Rows.Reader("IEN", "IEN=500"), true, out IList<Data.Order> orders));
            Assert.Null(orders);

            // Columns but no rows give an empty list and a null key, which the example reads as
            // nothing more to fetch.
            Assert.Null(Translators.Translate<Data.NewPerson>(Rows.Reader("IEN^NAME"), true, out IList<Data.NewPerson> people));
            Assert.Empty(people);
        }
    }
}
