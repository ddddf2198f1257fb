/*
 * Checks the data layer on the sample database: how query parameters bind and are converted to
 * their DbType, what field reads give for no row or NULL, how a front end resolves a table name to
 * the provider of the database that holds it, and where the version comes from.
 */
using System;
using System.Data;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    public class DataLayerTests
    {
        [Theory]
        [InlineData("@MachNr")]
        [InlineData("MachNr")]
        public void ParametersBindWithAndWithoutAt(string name)
        {
            // The name binds to @MachNr with or without '@'; @Other is null, so only Nr = 2
            // matches and the row read is machine TL 2.
            WTDataProvider wtdp = new SampleDatabase().Open();
            using (WTDataSet wtds = wtdp.OpenDataset("SELECT [Name] FROM Machines WHERE Nr = @MachNr OR Nr = @Other",
                new QueryParametersDefinition(name, DbType.Int32, 0, "2"), new QueryParametersDefinition("Other", DbType.Int32, 0, null)))
                Assert.Equal("TL 2", wtds.GetFieldValue("Name"));
        }

        [Theory]
        [InlineData("12", DbType.Int32, 12)]
        [InlineData(12L, DbType.Int32, 12)]
        [InlineData(7, DbType.String, "7")]
        [InlineData(null, DbType.Int32, null)]
        public void ParameterValuesAreConvertedToTheirType(object value, DbType dbType, object expected)
        {
            // Each value takes the CLR type of its DbType: "12" and 12L become int 12, 7 becomes
            // "7", null becomes DBNull.Value; the type is asserted separately.
            object converted = new QueryParametersDefinition("toolID", dbType, 0, value).Value;
            Assert.Equal(expected ?? DBNull.Value, converted);
            Assert.Equal((expected ?? DBNull.Value).GetType(), converted.GetType());
        }

        [Fact]
        public void FieldValuesOfNoRowOrDBNullAreNull()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            // Nr 99 yields no row and tool list 2 has a NULL MaterialNr; both read as null, and
            // NULL reads as "" in string form.
            DataSet none = wtdp.OpenDataset("SELECT TRelation FROM Machines WHERE Nr = 99").DataSet;
            DataSet nullValue = wtdp.OpenDataset("SELECT MaterialNr FROM ToolLists WHERE Nr = 2").DataSet;
            Assert.Null(WTDataProvider.GetFieldValue(none, "TRelation"));
            Assert.Null(WTDataProvider.GetFieldValue(nullValue, "MaterialNr"));
            Assert.Equal("", WTDataProvider.GetFieldValueAsString(nullValue, "MaterialNr"));
            // COUNT(*) must come back as an int.
            Assert.IsType<int>(WTDataProvider.GetFieldValue(wtdp.OpenDataset("SELECT COUNT(*) AS n FROM Tools").DataSet, "n"));
        }

        [Fact]
        public void GetInstanceForLinkFindsTheDatabaseThatHoldsTheTable()
        {
            SampleDatabase db = new SampleDatabase();
            WTDataProvider frontEnd = WTDataProvider.GetInstance(db.FrontEnd, null, "", "", false);
            // The Type 1 row names a table held locally; the Type 4 row is a link whose Connect
            // string gives the server. WTData has no row and is found in WTData.mdb beside the
            // front end.
            frontEnd.ExecuteNonQuery("INSERT INTO MSysObjects ([Name], [Type]) VALUES ('MSysObjects', 1)");
            frontEnd.ExecuteNonQuery("INSERT INTO MSysObjects ([Name], [Type], [Connect]) VALUES ('Remote', 4, 'ODBC;DRIVER=SQL Server;SERVER=srv;DATABASE=LanriNor;UID=wt;PWD=x')");

            WTOleDbDataProvider backEnd = Assert.IsType<WTOleDbDataProvider>(frontEnd.GetInstanceForLink("WTData", null));
            Assert.Equal(System.IO.Path.Combine(db.Folder, "WTData.mdb"), backEnd.DataSource);
            Assert.Equal(7, backEnd.OpenDataset("SELECT COUNT(*) AS n FROM Tools").GetFieldValueAsInt("n"));
            // A table the front end holds itself resolves to the front end's own provider.
            Assert.Same(frontEnd, frontEnd.GetInstanceForLink("MSysObjects", null));
            // SERVER, DATABASE, UID and PWD map to Data Source, Initial Catalog, User ID and
            // Password.
            WTMSSQLDataProvider remote = Assert.IsType<WTMSSQLDataProvider>(frontEnd.GetInstanceForLink("Remote", null));
            Assert.Equal("Data Source=srv;Initial Catalog=LanriNor;User ID=wt;Password=x", remote.ConnectionString);
            // A name that is neither listed nor found in a database throws WTException.
            Assert.Throws<WTException>(() => frontEnd.GetInstanceForLink("NoSuchTable", null));
        }

        [Fact]
        public void VersionComesFromWTDataAnd2010StartsAtMajorVersion6()
        {
            SampleDatabase db = new SampleDatabase();
            // The version 6.2 is read from the WTData table; each Open reads it again, so the
            // update to MainVersion 5 shows in the next provider.
            Assert.Equal(new Version(6, 2), db.Open().Version);
            Assert.True(db.Open().IsWT2010AndAbove);
            db.Execute("UPDATE WTData SET MainVersion = 5");
            Assert.False(db.Open().IsWT2010AndAbove);
        }
    }
}
