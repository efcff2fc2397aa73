/*
 * Checks that order rows fold by order key into one action per order, in first-seen order, with
 * each item key listed once. It also checks that a bare row gives an action whose nested objects
 * stay null. Columns joins the order columns with the shared hospital location and patient columns
 * from Rows.
 */
using System;
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class OrderActionTests
    {
        private const string Columns = "IEN^ORDERABLE_ITEM^DC_DATE^DISPLAY_GROUP^DATE_OF_LAST_ACTIVITY^ORDER_^START_DATE^STOP_DATE^STATUS^STATUS_NAME^"
            + "DATE_CLERK_VERIFIED^DATE_NURSE_VERIFIED^DATE_ORDERED^DATE_SIGNED^ORDER_TEXT^PROVIDER^PROVIDER_NAME^RELEASE_DATE^RELEASE_STATUS^"
            + "SIGNATURE_STATUS^SIGNED_BY^SIGNED_BY_NAME^VERIFYING_CLERK^VERIFYING_CLERK_NAME^VERIFYING_NURSE^VERIFYING_NURSE_NAME^"
            + Rows.Hospital + "^" + Rows.Patient;

        [Fact]
        public void RowsOfOneOrderFoldIntoOneActionListingEachItemOnce()
        {
            // Order 500's rows are split by a row for 501, and 500's last row repeats item 9001.
            // Folding must therefore match on the key, not on neighbouring rows, and must skip the
            // repeated item.
            var reader = Rows.Reader(Columns,
                "IEN=500^ORDERABLE_ITEM=9001^ORDER_=12^START_DATE=2026-03-01 08:30^STATUS=6^STATUS_NAME=ACTIVE^DATE_ORDERED=2026-03-01 08:00^"
                    + "ORDER_TEXT=CBC^PROVIDER=40^PROVIDER_NAME=WHO,DR^SIGNED_BY_NAME=NOBODY^HOSPITAL_LOCATION_IEN=30^HOSPITAL_LOCATION_NAME=LAB^"
                    + "WARD_IEN=10^PATIENT=7^PATIENT_NAME=DOE,JOHN",
                "IEN=501^ORDERABLE_ITEM=9003^STATUS_NAME=NONE",
                "IEN=500^ORDERABLE_ITEM=9002",
                "IEN=500^ORDERABLE_ITEM=9001");

            string lastIen = Translators.Translate<Data.OrderAction>(reader, true, out IList<Data.OrderAction> actions);

            // The key is 500, taken from the last row read, even though 501 was the last new order
            // seen.
            Assert.Equal("500", lastIen);
            Assert.Equal(2, actions.Count);
            Data.OrderAction action = actions[0];
            Assert.Equal("500", action.OrderId);
            Assert.Equal(new[] { "9001", "9002" }, action.Order.OrderOrderableItemIds);
            Assert.Equal("12", action.Order.OrderNumber);
            Assert.Equal(new DateTime(2026, 3, 1, 8, 30, 0), action.Order.StartDate);
            Assert.Null(action.Order.StopDate);
            Assert.Equal("ACTIVE", action.Order.OrderStatus.Name);
            Assert.Equal("DOE,JOHN", action.Order.Patient.Name);
            Assert.Equal("LAB", action.Order.HospitalLocation.Name);
            Assert.Equal("10", action.Order.HospitalLocation.WardLocation.IEN);
            Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0), action.DateTimeOrdered);
            Assert.Equal("WHO,DR", action.Provider.Name);
            // SIGNED_BY_NAME is given but SIGNED_BY is not, and no signer object is made.
            Assert.Null(action.SignedBy);
            Data.OrderAction bare = actions[1];
            Assert.Null(bare.Order.OrderStatus);
            Assert.Null(bare.Order.Patient);
            Assert.Null(bare.Order.HospitalLocation);
            // With no DATE_ORDERED, the non-nullable order time stays at its default.
            Assert.Equal(default(DateTime), bare.DateTimeOrdered);
        }
    }
}
