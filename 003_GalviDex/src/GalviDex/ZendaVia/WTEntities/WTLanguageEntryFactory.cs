/*
 * Keeps one provider in static state so language entries can be created without passing it around.
 * Initialize must run first; otherwise GetWTLanguageEntryInstance gets a null provider.
 */
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public static class WTLanguageEntryFactory
    {
        static WTDataProvider WTDP;
        static DBMetaConfigReader DBMetaCfg;

        public static void Initialize(WTDataProvider wtdp, DBMetaConfigReader mcr)
        {
            WTDP = wtdp;
            DBMetaCfg = mcr;
        }

        public static WTLanguageEntryEntity GetWTLanguageEntryInstance()
        {
            return  new WTLanguageEntryEntity(WTDP);
        }
    }
}
