/*
 * Checks that a movement type with an ACTIVE flag of 1 is active, that one with an empty flag is
 * inactive, and that the returned key is the last row's IEN.
 */
using System.Collections.Generic;

using BMS.VistaIntegration.Cache.Commands;
using Xunit;
using Data = BMS.VistaIntegration.Data;

namespace BMS.VistaIntegration.Cache.Tests
{
    public class MovementTypeTests
    {
        [Fact]
        public void OnlyOneMarksATypeActiveAndAnEmptyFlagIsInactive()
        {
            var reader = Rows.Reader("IEN^NAME^ACTIVE", "IEN=1^NAME=ADMISSION^ACTIVE=1", "IEN=2^NAME=OLD^ACTIVE=");

            string lastIen = Translators.Translate<Data.FacilityMovementType>(reader, true, out IList<Data.FacilityMovementType> types);

            Assert.Equal("2", lastIen);
            Assert.True(types[0].Active);
            Assert.Equal("OLD", types[1].Name);
            Assert.False(types[1].Active);
        }
    }
}
