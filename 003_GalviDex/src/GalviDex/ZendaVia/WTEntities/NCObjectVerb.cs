using System.Collections.Generic;

using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Encapsulates one database entry for a network object verb. This class implements all functionality for setting and 
    /// getting values of a network object verbs.  
    /// </summary>
    /// 
    /// <remarks>
    /// In the database the object verbs are called "Actions". 
    /// </remarks>
    /// 
    [DBTable("NCObjectVerbs", KeyName = "Nr")]
    public class NCObjectVerb : WTEntity
    {
        [DBFieldString(DefaultValue=null)]
        public string Name { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string Descript { get; set; }

        /// <summary>
        /// The verb is identified by its database key alone: Nr is cast to NCVerb, so the
        /// NCObjectVerbs numbers have to match the NCVerb values.
        /// </summary>
        public NCVerb Verb
        {
            get
            {
                return (NCVerb)Nr;
            }
        }

        public NCObjectVerb()
        {
        }

        /// <summary>
        /// Sets only the key; Name and Descript stay at their defaults until the entry is loaded.
        /// </summary>
        public NCObjectVerb(WTDataProvider _wtdp, int VerbNr)
            : base(_wtdp)
        {
            Nr = VerbNr;
        }
    }

    /// <summary>
    /// List of all network object verbs
    /// </summary>
    public class NCObjectVerbsAll : EntitiesList<NCObjectVerb>
    {
        public NCObjectVerbsAll(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        protected override string GetQuery()
        {
            WTEntity sample = this.GetItemInstance();
            return string.Format("SELECT {1}, {0}.{2} FROM NCObjectVerbs ORDER BY NCObjectVerbs.Nr", sample.TableName, sample.DBMeta.GetFieldsAsString(), sample.KeyName);
        }
    }

    /// <summary>
    /// List of all network object verbs allowed for a given object type & user ID
    /// </summary>
    public class NCObjectVerbsByUserIdAndObjectType : Foreign2XEntitiesList<NCObjectVerb>
    {
        public NCObjectVerbsByUserIdAndObjectType(WTDataProvider wtdp, long UserId, long ObjectTypeId)
            : base(wtdp, (int)UserId, (int)ObjectTypeId)
        {
        }

        protected override string GetQuery()
        {
            WTEntity sample = this.GetItemInstance();
            // A verb is returned only if one of the user's roles grants it for this object type.
            // DISTINCT collapses the duplicates when several roles grant the same verb. {3} is the
            // user id and {4} is the object type.
            return string.Format("SELECT DISTINCT {1}, {0}.{2} "
                + "FROM (({0} INNER JOIN NCObjectTypeVerbs ON NCObjectVerbs.Nr = NCObjectTypeVerbs.NCObjectVerbNr) "
                + "INNER JOIN NCRoleObjectTypeVerbs ON NCRoleObjectTypeVerbs.NCObjectTypeVerbNr = NCObjectTypeVerbs.Nr) "
                + "INNER JOIN AppUserRoleLinks ON AppUserRoleLinks.UserRoleId = "
                + "NCRoleObjectTypeVerbs.UserRoleId "
                + "WHERE NCObjectTypeNr = {4} AND AppUserRoleLinks.AppUserId = {3} ORDER BY NCObjectVerbs.Nr",
                sample.TableName, sample.DBMeta.GetFieldsAsString(), sample.KeyName, ParentId, ParentId2);
        }
    }


}
