/*
 * Chooses the catalog implementation from the provider's runtime type. A WTOleDbDataProvider gets
 * a plain Catalog with a progress form and a dummy secondary indicator, and any other provider
 * gets a CatalogMSSQLTarget.
 */
using Datos.TALLANOR.Util;

namespace Datos.ZendaVia
{
    public static class CatalogFactory
    {
        public static Datos.ZendaVia.Catalog GetCatalog(WTDataProvider mainDataProvider, int _selectedOwnerNr = 0, bool batchMode = false)
        {
            if (mainDataProvider is WTOleDbDataProvider)
            {
                return new Datos.ZendaVia.Catalog(mainDataProvider, (IProgressIndicator)new Datos.TALLANOR.Util.ProgressFormIndicator((System.Windows.Forms.IWin32Window)null), (IProgressIndicator)new DummyProgressIndicator(), _selectedOwnerNr, batchMode);
            }
            // Both indicators of the MSSQL catalog are taken from this one form instance.
            DetailedProgressFormIndicator progressForm = new DetailedProgressFormIndicator(null);

            return new CatalogMSSQLTarget(mainDataProvider, progressForm, progressForm.GetSecondProgressIndicator(), _selectedOwnerNr, batchMode);
        }
    }
}
