using System.Data.Common;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    public class ExtensionMethodsTests
    {
        [Fact]
        public void AffectedTablesListsTheTablesAfterFromAndJoin()
        {
            DbCommand cmd = new System.Data.Odbc.OdbcCommand("SELECT a FROM T1 JOIN T2 ON x");
            Assert.Equal("T1,T2", cmd.AffectedTables());
        }
    }
}
