using Datos.TALLANOR.Util;

namespace Datos.ZendaVia
{
    public static class CatalogFactory
    {
        public static Datos.ZendaVia.Catalog GetCatalog(WTDataProvider mainDataProvider, int _selectedOwnerNr = 0, bool batchMode = false)
        {
            bool c;
            // OleDb providers get the base Catalog with a separate dummy secondary indicator. Any
            // other provider gets the MSSQL target, and both its indicators come from one detailed
            // progress form.
            if (mainDataProvider is WTOleDbDataProvider)
            {
                c = batchMode;
                return new Datos.ZendaVia.Catalog(mainDataProvider, (IProgressIndicator)new Datos.TALLANOR.Util.ProgressFormIndicator((System.Windows.Forms.IWin32Window)null), (IProgressIndicator)new DummyProgressIndicator(), _selectedOwnerNr, c);
            }
            DetailedProgressFormIndicator d = new DetailedProgressFormIndicator(null);

            bool e = batchMode;
            return new CatalogMSSQLTarget(mainDataProvider, d, d.GetSecondProgressIndicator(), _selectedOwnerNr, e);
        }
    }
}
