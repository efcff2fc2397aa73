/*
 * Checks how hospital locations and wards are built from rows that carry the ward columns listed
 * by Rows.Ward. The ward key decides whether a location gets a ward and whether a ward row is kept
 * at all.
 */
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class LocationTests
    {
        [Fact]
        public void HospitalLocationsCarryTheWardOfTheirRow()
        {
            // The second location's ward key is empty, so both its ward key and its ward are
            // expected to be null.
            var reader = Rows.Reader("IEN^NAME^ABBREVIATION^TELEPHONE^" + Rows.Ward,
                "IEN=30^NAME=CARDIOLOGY CLINIC^ABBREVIATION=CARD^TELEPHONE=555-0100^WARD_IEN=10^WARD_NAME=NORTH",
                "IEN=31^NAME=LAB^WARD_IEN=");

            string lastIen = Translators.Translate<Data.HospitalLocation>(reader, true, out IList<Data.HospitalLocation> locations);

            Assert.Equal("31", lastIen);
            Assert.Equal("CARD", locations[0].Abbreviation);
            Assert.Equal("555-0100", locations[0].Telephone);
            Assert.Equal("10", locations[0].WardLocationId);
            Assert.Equal("NORTH", locations[0].WardLocation.Name);
            Assert.Null(locations[1].WardLocationId);
            Assert.Null(locations[1].WardLocation);
        }

        [Fact]
        public void WardsWithoutAKeyAreSkippedAndDoNotMoveTheKey()
        {
            // The third row has an empty WARD_IEN, and the second has a specialty name but no
            // specialty key.
            var reader = Rows.Reader(Rows.Ward,
                "WARD_IEN=10^WARD_NAME=NORTH^WARD_CURRENTLY_OUTOFSERVICE=1^WARD_SPECIALTY_IEN=5^WARD_SPECIALTY_NAME=SURGERY",
                "WARD_IEN=11^WARD_NAME=SOUTH^WARD_CURRENTLY_OUTOFSERVICE=0^WARD_SPECIALTY_NAME=NONE",
                "WARD_IEN=^WARD_NAME=GHOST");

            string lastIen = Translators.Translate<Data.WardLocation>(reader, true, out IList<Data.WardLocation> wards);

            // The key is 11, not the empty key of the dropped third row, so that row does not
            // become the resume point.
            Assert.Equal("11", lastIen);
            Assert.Equal(2, wards.Count);
            Assert.True(wards[0].IsCurrentlyOutOfService);
            Assert.Equal("5", wards[0].SpecialtyId);
            Assert.Equal("SURGERY", wards[0].Specialty.Name);
            Assert.False(wards[1].IsCurrentlyOutOfService);
            // A specialty name without a key gives no Specialty object.
            Assert.Null(wards[1].Specialty);
        }
    }
}
