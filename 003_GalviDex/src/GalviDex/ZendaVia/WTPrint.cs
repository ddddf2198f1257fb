/*
 * Passes a set of record IDs to an external reporting application through the WTDIDList table.
 * SetParameter or FillIdList first deletes this session's WTGUID rows, and rows older than 24
 * hours, then inserts one WTDIDListEntry per ID. LaunchWTReporting then starts the application
 * with an argument naming IDList. Print performs this sequence: GetInstance, SetParameter,
 * LaunchWTReporting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalviDex.Controls;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
    public class WTPrint
    {
        /// <summary>
        /// One cached instance is shared by all callers of GetInstance.
        /// </summary>
        private static WTPrint instance;
        private WTDataProvider WTDP { get; set; }

        private WTPrint(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        public static WTPrint GetInstance(WTDataProvider wtdp)
        {
            // The cached instance is replaced whenever a different provider is passed in, so it
            // always wraps the provider of the last call.
            if (instance == null || instance.WTDP != wtdp)
            {
                instance = new WTPrint(wtdp);
            }
            return instance;
        }

        public void SetParameter(object val)
        {
            if (WTDP == null) throw new WTPrintException("Error! WTPrint has not been initialized properly.");
            try
            {
                // ID 0 is used only to build an entry carrying the session WTGUID and AppUserId.
                // DBDeleteAll on it removes this session's rows plus every session's rows older
                // than 24 hours.
                WTDIDListEntry wtd = new WTDIDListEntry(WTDP, 0); // reinitialize with desired ID value
                wtd.DBDeleteAll();
                // Only a List<object> becomes several IDs. Any other value, including arrays or
                // other collections, goes through Convert.ToInt64 as one ID.
                if (val is List<object>)
                {
                    List<object> lo = (List<object>)val;
                    foreach (object obj in lo)
                    {
                        wtd = new WTDIDListEntry(WTDP, Convert.ToInt64(obj)); // re-initialize with desired ID value
                        wtd.DBInsert();
                    }
                }
                else
                {
                    wtd = new WTDIDListEntry(WTDP, Convert.ToInt64(val)); // re-initialize with desired ID value
                    wtd.DBInsert();
                }
            }
            catch (InvalidCastException ice)
            {
                throw new WTPrintException("WTPrint.SetParameter: Provided value cannot be casted to long, see inner exception for details", ice);
            }
            catch (InvalidOperationException ioe)
            {
                throw new WTPrintException("WTPrint.SetParameter: Operation with IDList table failed, see inner exception for details", ioe);
            }
        }

        /// <summary>
        /// Returns the ValueMember value of each selected grid row, and optionally stores each one
        /// as an ID row.
        /// </summary>
        public static System.Collections.Generic.List<object> FillIdList(WTDataProvider wtdp, WTDataBoundDataGridViewBase dgv, Func<System.Windows.Forms.DataGridViewRow, bool> rowSelectionCriteria = null, bool loadIntoDB = true)
        {
            if (rowSelectionCriteria == null)
                rowSelectionCriteria = new Func<System.Windows.Forms.DataGridViewRow, bool>(AllDGVRows);
            WTDIDListEntry entry = new WTDIDListEntry(wtdp, 0); // requeries AppUserId from db
            // The table is cleared even when loadIntoDB is false.
            entry.DBDeleteAll();
            System.Collections.Generic.List<object> l = new System.Collections.Generic.List<object>(dgv.Counter);
            foreach (System.Windows.Forms.DataGridViewRow dr in dgv.Rows)
            {
                if (rowSelectionCriteria(dr))
                {
                    // Each selected row must be bound to a DataRowView; otherwise the 'as' yields
                    // null and indexing it throws.
                    object o = (dr.DataBoundItem as DataRowView)[dgv.ValueMember];
                    l.Add(o);
                    if (loadIntoDB)
                    {
                        // One entry is reused and only its ID changes, so the WTGUID and AppUserId
                        // looked up at construction apply to every row.
                        entry.ID = Convert.ToInt64(o);
                        entry.DBInsert();
                    }
                }
            }
            return l;
        }

        public static bool AllDGVRows(System.Windows.Forms.DataGridViewRow dr) { return true; }
        public static bool VisibleDGVRows(System.Windows.Forms.DataGridViewRow dr) { return dr.Visible; }

        public void LaunchWTReporting(string reportTreeLocation)
        {
            // Uses the culture of the "WT" language instance.
            LaunchWTReporting(reportTreeLocation, WTLanguage.GetInstance("WT").culture);
        }

        public void LaunchWTReporting(string reportTreeLocation, string culture)
        {
            if (WTDP == null) throw new WTPrintException("Error! WTPrint has not been initialized properly.");
            try
            {
                WTReportingAppLauncher wtrl = new WTReportingAppLauncher();
                // For reportTreeLocation "Tools" the arguments are " /id:IDList
                // /location:root\Tools", passed together with "Admin" and the culture.
                wtrl.LaunchWTApp(" /id:IDList /location:root\\" + reportTreeLocation, "Admin", culture);
            }
            catch (Exception ex)
            {
                throw new WTPrintException("WTPrint error occurs when launching WT-Reporting app, see inner exception for details", ex);
            }
        }

        public static void Print(WTDataProvider wtdp, object keyValueOrList, string reportTreeLocation)
        {
            WTPrint wp = GetInstance(wtdp);
            wp.SetParameter(keyValueOrList);
            wp.LaunchWTReporting(reportTreeLocation);
        }
    }

    public class WTPrintException : Exception
    {
        public WTPrintException() : base("WTPrint operation failed.") { }
        public WTPrintException(string message) : base(message) { }
        public WTPrintException(string message, Exception innerException) :  base(message, innerException) { }
    }
}
