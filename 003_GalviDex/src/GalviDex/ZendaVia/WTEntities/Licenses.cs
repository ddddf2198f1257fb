/*
 * Maps one row of the Licenses table, keyed by a number that AddLicense assigns in code.
 * GetLicenseByKeyAndHLID finds a row by license key and HLID with a parameterized query and loads
 * it. AddLicense uses it to update a matching row or insert a new one, then deletes other keys on
 * success.
 */
using System.ComponentModel.DataAnnotations;
using GalviDex.Base;
using GalviDex.WTUtility;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("Licenses", KeyName = "Nr")]
    public class Licenses : WTDataBoundWithNumNoAutoKey
    {
        [DBFieldInt]
        public long Nr { get; set; }
        [DBFieldString]
        public string DisplayName { get; set; }
        [DBFieldString]
        public string Lic { get; set; }
        [DBFieldString]
        public string HLID { get; set; }
        [DBFieldBLOB]
        public byte[] ECLic { get; set; }
        [DBFieldInt]
        public int V { get; set; }

        /// <summary>
        /// Create an empty instance without data provider
        /// </summary>
        public Licenses()
        {
        }

        /// <summary>
        /// Create an empty instance with a specified data provider
        /// </summary>
        /// <param name="_wtdp">A data provider used for accessing data source</param>
        public Licenses(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp)
        {
            Nr = _activeNr;
        }

        
        /// <summary>
        /// Returns null when no row matches; otherwise builds an instance from the Nr found and
        /// loads its fields through FillData.
        /// </summary>
        public static Licenses GetLicenseByKeyAndHLID(WTDataProvider wtdp, string LicKey, string HLID)
        {
            var query = "SELECT Nr FROM Licenses WHERE Lic = @LicenseKey AND HLID = @HLID";
            using (var wds = wtdp.OpenDataset(query, new string[] { "@LicenseKey", "@HLID" }, new object[] { LicKey, HLID }))
            {
                if (wds.IsEmpty())
                    return null;
                var license = new Licenses(wtdp, wds.GetFieldValueAsInt("Nr"));
                license.FillData(false);
                return license;
            }
        }

        /// <summary>
        /// lc is looked up with an HLID of eight '0' characters. When no row is found, a new one
        /// gets Nr one above GetLastKey and ModuleLicense.DefaultHLID. Either way V is set to 130
        /// before saving. A null wtdp means the default provider.
        /// </summary>
        public static void AddLicense(string lc, WTDataProvider wtdp = null, string[] codesToBeRemovedOnSuccess = null)
        {
            wtdp = wtdp ?? WTDataProvider.GetDefaultInstance();
            codesToBeRemovedOnSuccess = codesToBeRemovedOnSuccess ?? new string[] { };
            Licenses license = GetLicenseByKeyAndHLID(wtdp, lc, new string('0', 8));

            if (license == null)
            {
                license = new Licenses(wtdp, 0);
                license.Nr = license.GetLastKey() + 1;
                license.Lic = lc;
                license.HLID = ModuleLicense.DefaultHLID;
            }

            license.V = 130;
            // The given codes are deleted only when the save reports affected rows, each matched
            // by key and ModuleLicense.DefaultHLID. A null or empty list deletes nothing.
            if (license.DBUpdateOrInsert() > 0 && codesToBeRemovedOnSuccess.Length > 0)
            {
                foreach (var c in codesToBeRemovedOnSuccess)
                {
                    wtdp.ExecuteNonQuery("DELETE FROM Licenses WHERE Lic = @LicenseKey AND HLID = @HLID", new string[] { "@LicenseKey", "@HLID" }, new object[] { c, ModuleLicense.DefaultHLID });
                }
            }
        }
    }
}
