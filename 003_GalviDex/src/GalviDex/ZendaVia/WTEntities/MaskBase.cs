using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Mask and MaskBase map the same "Masks" table; MaskBase holds only the key, text and code.
    /// </summary>
    [DBTable("Masks", KeyName = "Nr")]
    public class MaskBase : WTDataBoundWithNumNoAutoKey
    {
        [DBFieldInt(Autonumber = true)] public int Nr { get; set; }
        /// <summary>
        /// Text is bracketed in the field name because it is a reserved word in SQL.
        /// </summary>
        [DBFieldString(DBFieldName = "[Text]")] public string Text { get; set; }
        [DBFieldString] public string Code { get; set; }
        /// <summary>
        /// Example: Nr 12 and Code "A1" give "12; A1".
        /// </summary>
        public string Description => $"{Nr}; {Code}";

        public MaskBase() { }
        
        public MaskBase(WTDataProvider _wtdp, int _activeNr) : base(_wtdp) { Nr = _activeNr; }

        /// <summary>
        /// Nr and Code are read only here, so a catalog replace keeps the local key and code and
        /// only changes the text fields.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
            Code = WTDataProvider.GetFieldValueAsString(dr, "Code");
            ReplaceDataFromCatalog(dr);
        }

        // Allgemein zugreifbare Methode für das Befüllen wichtiger Felder im Falle der Abfrage aus der Katalogdatenbank.
        // Die Methode FillDataFromWTDataSet kann bei Bedarf übersteuert werden.
        public virtual void ReplaceDataFromCatalog(DataRow dr) => Text = WTDataProvider.GetFieldValueAsString(dr, "Text");
    }
}
