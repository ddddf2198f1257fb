/*
 * Supplies SQL metadata for Translations entries, whose rows are identified by three columns
 * instead of one key. It wraps every field name in square brackets and builds a SELECT whose WHERE
 * clause matches all three columns against named parameters.
 */
using System;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class WTLangEntryEntityMetaDescriptor : WTDataBoundMetaDescriptor
    {
        /// <summary>
        /// Order matters: it sets both the WHERE clause order and the parameter names that
        /// GetSelectParamNames reports.
        /// </summary>
        private string[] Keys = new string[] { "Application", "Object", "Name" };

        public WTLangEntryEntityMetaDescriptor(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override string GetFieldsAsString(string theOnlyFieldToBeProcessed = "", bool skipAutonumbered = false, bool skipKeyField = false, Func<string, string> fieldNameProc = null)
        {
            // Any fieldNameProc passed by the caller is ignored and replaced by bracket wrapping.
            return base.GetFieldsAsString(theOnlyFieldToBeProcessed, skipAutonumbered, skipKeyField,
                s => StringExtensions.WrapSquareBrackets(s));
        }

        public override string GetSelectQuery()
        {
            // Produces "[Application]=@Application AND [Object]=@Object AND [Name]=@Name".
            string where = string.Join(" AND ", Keys.Select(k => string.Format("[{0}]={1}{0}", k, "@")).ToArray());
            return string.Format("SELECT {0} FROM {1} WHERE {2};", GetFieldsAsString(), TableName, where);
        }

        protected internal override string[] GetSelectParamNames()
        {
            // Returns the field array itself, so a caller that changes it also changes later WHERE
            // clauses.
            return Keys;
        }
    }
}
