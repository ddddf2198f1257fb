/*
 * Checks that each operation-flag setter of OpSettings changes only its own flag. Every setter
 * first clears its flag for one operation ID, then the tested setter sets its flag, and
 * OpSettings.Flags must then read true for that flag alone.
 */
using System;
using System.Collections.Generic;
using Dorriria.Database.Interop;
using Xunit;
using static Dorriria.Database.Interop.OpSettings;

namespace GalviDex.Tests
{
    public class DorririaTests
    {
        static readonly Dictionary<OpFlag, Func<int, bool, bool>> Setters = new Dictionary<OpFlag, Func<int, bool, bool>>
        {
            [OpFlag.Selected] = SetOperationSelected,
            [OpFlag.Visible] = SetOperationToolpathVisibility,
            [OpFlag.Locked] = SetOperationLocked,
            [OpFlag.Ghosted] = SetOperationGhosted,
            [OpFlag.Dirty] = SetOperationDirty,
        };

        [Theory]
        [InlineData(OpFlag.Selected)]
        [InlineData(OpFlag.Visible)]
        [InlineData(OpFlag.Locked)]
        [InlineData(OpFlag.Ghosted)]
        [InlineData(OpFlag.Dirty)]
        public void EachOpSettingsSetterChangesOnlyItsOwnFlag(OpFlag flag)
        {
            // Each flag case works on its own operation ID, 100 plus the flag's value, so the
            // cases don't read one another's flags.
            int opID = 100 + (int)flag;
            foreach (var set in Setters.Values)
                Assert.True(set(opID, false));
            Assert.True(Setters[flag](opID, true));
            foreach (OpFlag f in Enum.GetValues(typeof(OpFlag)))
                Assert.Equal(f == flag, OpSettings.Flags[(opID, f)]);
        }
    }
}
