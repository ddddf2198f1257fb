/*
 * Four entity classes share NoteBase's Nr key and NoteText field and differ only in the table
 * named by their DBTable attribute. Their constructors assign the provider and key directly, so
 * the protected parameterless NoteBase constructor runs before that assignment.
 */
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("NoteNCFolders", KeyName="Nr")]
    public class NoteNCFolders : NoteBase
    {
        public NoteNCFolders(WTDataProvider wtdp, long nr)
        {
            WTDP = wtdp;
            Nr = nr;
        }
    }

    [DBTable("NoteParts", KeyName = "Nr")]
    public class NoteParts : NoteBase
    {
        public NoteParts(WTDataProvider wtdp, long nr)
        {
            WTDP = wtdp;
            Nr = nr;
        }
    }

    [DBTable("NoteTools", KeyName = "Nr")]
    public class NoteTools : NoteBase
    {
        public NoteTools(WTDataProvider wtdp, long nr)
        {
            WTDP = wtdp;
            Nr = nr;
        }
    }

    [DBTable("NoteToolLists", KeyName = "Nr")]
    public class NoteToolLists : NoteBase
    {
        public NoteToolLists(WTDataProvider wtdp, long nr)
        {
            WTDP = wtdp;
            Nr = nr;
        }
    }

    public abstract class NoteBase : WTEntity
    {
        [DBFieldLong()]
        public override long Nr { get; set; }

        [DBFieldString(DefaultValue=null)]
        public string NoteText { get; set; }

        protected NoteBase()
        { 
        }

        /// <summary>
        /// Because NoteBase is abstract, this public constructor can only be reached from a derived
        /// class's constructor chain.
        /// </summary>
        public NoteBase(WTDataProvider wtdp, long nr)
        {
            WTDP = wtdp;
            Nr = nr;
        }
    }
}
