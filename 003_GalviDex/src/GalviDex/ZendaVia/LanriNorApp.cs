using GalviDex.Base;
using GalviDex.WTUtility;

namespace GalviDex.ZendaVia
{
    /// <summary>
    /// The LanriNorApp class.
    /// </summary>
    public class LanriNorApp : ZendaViaApplication
    {
        /// <summary>
        /// The WTLang US.
        /// </summary>
        private static WTLanguage _WTLangUS = null;

        /// <summary>
        /// The WTLang PCS.
        /// </summary>
        private static WTLanguage _WTLangPCS = null;

        /// <summary>
        /// The NCL ang.
        /// </summary>
        private static WTLanguage _NCLang = null;

        /// <summary>
        /// Gets the WTLang us.
        /// </summary>
        /// <value>The WTLang us.</value>
        public static WTLanguage WTLangUS
        {
            // Created on first read and kept for the life of the process; the null check is not
            // locked, so two threads reading at once may each call GetInstance.
            get
            {
                if(_WTLangUS == null)
                {
                    // The false argument is passed through unchanged to GetInstance; this getter
                    // does not decide its meaning.
                    _WTLangUS = WTLanguage.GetInstance("WTUS", false);
                }
                return _WTLangUS;
            }
        }

        /// <summary>
        /// Gets the WTLang PCS.
        /// </summary>
        /// <value>The WTLang PCS.</value>
        public static WTLanguage WTLangPCS
        {
            get
            {
                if (_WTLangPCS == null)
                {
                    // Same lazy pattern as WTLangUS, keyed by "PCS" rather than "WTUS".
                    _WTLangPCS = WTLanguage.GetInstance("PCS", false);
                }
                return _WTLangPCS;
            }
        }

        /// <summary>
        /// Gets the NCL ang.
        /// </summary>
        /// <value>The NCL ang.</value>
        public static WTLanguage NCLang
        {
            get
            {
                if (_NCLang == null)
                {
                    // Same lazy pattern, keyed by "NC"; once set, the value is never reloaded.
                    _NCLang = WTLanguage.GetInstance("NC", false); 
                }
                return _NCLang;
            }
        }
        /// <summary>
        /// Gets or sets the workstation.
        /// </summary>
        /// <value>The workstation.</value>
        public static WTEntities.Workstation Workstation { get; set; }
        
     
        //添加模块授权
        /// <summary>
        /// Gets a value indicating whether [module license Lanrinor].
        /// </summary>
        /// <value><c>true</c> if [module license Lanrinor]; otherwise, <c>false</c>.</value>
        public static bool ModuleLicenseWT
        {
            // Asks ModuleLicense on every read and does not cache, so a change in registration
            // shows up on the next read.
            get { return ModuleLicense.IsRegistered(ModuleLicense.licType.LanriNor_2014); }
        }

        /// <summary>
        /// 获取CNC模块授权
        /// </summary>
        /// <value><c>true</c> if [module license NC]; otherwise, <c>false</c>.</value>
        public static bool ModuleLicenseNC
        {
            // Like ModuleLicenseWT, asked again on each read, but it checks the CNC_Archive_2014
            // licence type.
            get { return ModuleLicense.IsRegistered(ModuleLicense.licType.CNC_Archive_2014); }
        }
    }
}
