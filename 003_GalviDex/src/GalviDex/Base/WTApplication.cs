namespace GalviDex.Base
{
    /// <summary>
    /// The running application's database and language, for the classes that are not handed
    /// them.
    /// </summary>
    public class WTApplication
    {
        public static WTDataProvider WTDP { get; set; }

        public static WTLanguage WTLang { get; set; }
    }
}
