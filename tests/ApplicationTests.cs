/*
 * Tests the application layer on the sample database: which user the session runs as and how a
 * change of user is announced, the rows a session writes to WTDIDList for reports, and the module
 * licence flags. ZendaViaApplication.appUser and TempSettings hold the session user statically, so
 * a user left over from one test would change the events and AppUserId values seen in the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GalviDex.Base;
using GalviDex.ZendaVia;
using GalviDex.ZendaVia.WTEntities;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// LanriNor's application layer on the sample database: the user of the session, the IDs it
    /// lists for reports, the module licences.
    /// </summary>
    public class ApplicationTests
    {
        /// <summary>
        /// xUnit builds the class anew for each fact, so every test opens its own SampleDatabase
        /// and provider.
        /// </summary>
        private readonly WTDataProvider wtdp = new SampleDatabase().OpenDefault();

        /// <summary>
        /// Clearing both static user fields means no user is current when a test starts.
        /// </summary>
        public ApplicationTests()
        {
            TempSettings.GetInstance().UserName = null;
            ZendaViaApplication.appUser = null;
        }

        [Fact]
        public void InitializeAndTheUserRaiseAppUserChangedOncePerChange()
        {
            List<string> names = new List<string>();
            List<AppUser> users = new List<AppUser>();
            EventHandler<ValueEventArgs<string>> onName = (sender, e) => names.Add(e.Value);
            EventHandler<ValueEventArgs<AppUser>> onUser = (sender, e) => users.Add(e.Value);
            WTApplication.AppUserChanged += onName;
            ZendaViaApplication.AppUserChanged += onUser;
            try
            {
                // Initializing twice with the same name, and assigning the same user twice, must
                // not announce a second change: only Admin and then Operator are expected.
                ZendaViaApplication.Initialize("Admin", "WTT", "WTT");
                ZendaViaApplication.Initialize("Admin", "WTT", "WTT");
                AppUser admin = AppUser.GetUserByName(wtdp, "Admin");
                ZendaViaApplication.appUser = admin;
                ZendaViaApplication.appUser = admin;
                ZendaViaApplication.appUser = AppUser.GetUserByName(wtdp, "Operator");
            }
            finally
            {
                WTApplication.AppUserChanged -= onName;
                ZendaViaApplication.AppUserChanged -= onUser;
            }
            // The name event fired for Initialize only; assigning Operator through appUser raised
            // ZendaViaApplication.AppUserChanged but not this one.
            Assert.Equal(new[] { "Admin" }, names);
            Assert.Equal(new[] { "Admin", "Operator" }, users.Select(u => u.Name));
            Assert.Equal(2, users[1].AppUserId);
            Assert.Same(wtdp, WTApplication.WTDP);
        }

        [Fact]
        public void AnUnknownUserIsReportedWithTheApplicationsMessage()
        {
            ZendaViaApplication.Initialize("Nobody", "WTT", "WTT");
            // Initialize accepts an unknown name; the failure comes only when an entry needs the
            // user.
            WTRecordNotFoundException e = Assert.Throws<WTRecordNotFoundException>(() => new WTDIDListEntry(wtdp, 1));
            Assert.Equal("User Nobody is not found.", e.Message);
        }

        [Fact]
        public void ListedIDsBelongToTheSessionsUserAndDeleteAllClearsTheSessionsAndOldOnes()
        {
            // Another session's rows: one of now, which stays, and one of two days ago.
            wtdp.ExecuteNonQuery("INSERT INTO WTDIDList (ID, AppUserId, WTGUID, PTS) VALUES (7, 1, 'other', @Now), (8, 1, 'other', @Old)",
                new[] { "@Now", "@Old" }, new object[] { DateTime.Now, DateTime.Now.AddDays(-2) });
            // Entries 3 and 4 are made while Operator (AppUserId 2) is the user, entry 5 after
            // switching to Admin (AppUserId 1); all three carry the session's WTGUID.
            ZendaViaApplication.Initialize("Operator", "WTT", "WTT");
            foreach (long id in new long[] { 3, 4 })
                new WTDIDListEntry(wtdp, id) { Param1 = "Tools" }.DBInsert();
            ZendaViaApplication.appUser = AppUser.GetUserByName(wtdp, "Admin");
            new WTDIDListEntry(wtdp, 5).DBInsert();
            string session = TempSettings.GetInstance().WTGUID;
            DataTable listed = wtdp.OpenDataTable("SELECT ID, AppUserId, Param1 FROM WTDIDList WHERE WTGUID = '{0}' ORDER BY ID", session);
            // Flattened row by row as ID, AppUserId, Param1; entry 5 had no Param1, so that column
            // holds DBNull.
            Assert.Equal(new object[] { 3, 2, "Tools", 4, 2, "Tools", 5, 1, DBNull.Value }, listed.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));

            // Any entry can delete: this session's rows and the other session's two-day-old row 8
            // go, and row 7 of now stays.
            new WTDIDListEntry(wtdp, 0).DBDeleteAll();
            Assert.Equal(new object[] { 7 }, wtdp.OpenDataTable("SELECT ID FROM WTDIDList").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void ModulesAreNotLicensedThroughTheStandIn()
        {
            Assert.False(LanriNorApp.ModuleLicenseWT);
            Assert.False(LanriNorApp.ModuleLicenseNC);
        }
    }
}
