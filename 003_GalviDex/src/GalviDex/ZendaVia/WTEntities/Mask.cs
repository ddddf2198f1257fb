/*
 * Extends MaskBase with 52 comment text columns of the Masks table and fills them from a data row.
 * Loading flows through FillDataFromWTDataSet. The MaskBase version reads Nr and Code and then
 * calls the virtual ReplaceDataFromCatalog, which resolves to the override here and reads Text
 * plus every comment column. The Mask version then calls ReplaceDataFromCatalog once more.
 * FillDataFromCatalog and GetWTDataBoundInstance serve IUpdatableFromCat by reusing that same fill
 * path and constructor, so catalog loads and general loads set identical fields.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    // Derivat von MaskBase
    [DBTable("Masks", KeyName = "Nr")]
    public class Mask : MaskBase, IUpdatableFromCat
    {
        # region Properties
        /// <summary>
        /// Each comment property is read in ReplaceDataFromCatalog from a column spelled like the
        /// property. A new property needs a matching line there, otherwise no fill ever sets it.
        /// </summary>
        [DBFieldString] public string AdaptCmt { get; set; }
        [DBFieldString] public string AdapterCmt { get; set; }
        [DBFieldString] public string AddOnCmt { get; set; }
        [DBFieldString] public string AdjArcCmt { get; set; }
        [DBFieldString] public string AdjDMCmt { get; set; }
        [DBFieldString] public string AdjZCmt { get; set; }
        [DBFieldString] public string ArcInfluenceCmt { get; set; }
        [DBFieldString] public string CArcCmt { get; set; }
        [DBFieldString] public string CFreeArcCmt { get; set; }
        [DBFieldString] public string CLengthCmt { get; set; }
        [DBFieldString] public string ClutchCmt { get; set; }
        [DBFieldString] public string CMainArcCmt { get; set; }
        [DBFieldString] public string CoolentCmt { get; set; }
        [DBFieldString] public string CRadiusCmt { get; set; }
        [DBFieldString] public string CutterCmt { get; set; }
        [DBFieldString] public string CWidthCmt { get; set; }
        [DBFieldString] public string DesignCmt { get; set; }
        [DBFieldString] public string DMCCmt { get; set; }
        [DBFieldString] public string DMChangeCmt { get; set; }
        [DBFieldString] public string DMConflictCmt { get; set; }
        [DBFieldString] public string DMMaxCmt { get; set; }
        [DBFieldString] public string DMMinCmt { get; set; }
        [DBFieldString] public string DMNoseCmt { get; set; }
        [DBFieldString] public string KeyWordCmt { get; set; }
        [DBFieldString] public string LengthCmt { get; set; }
        [DBFieldString] public string MatchCCmt { get; set; }
        [DBFieldString] public string MIDCmt { get; set; }
        [DBFieldString] public string MultiCCmt { get; set; }
        [DBFieldString] public string NameGivingCmt { get; set; }
        [DBFieldString] public string NeckDiaCmt { get; set; }
        [DBFieldString] public string SenseCmt { get; set; }
        [DBFieldString] public string SortCmt { get; set; }
        [DBFieldString] public string SpinArcCmt { get; set; }
        [DBFieldString] public string SpinDirCmt { get; set; }
        [DBFieldString] public string StandardCmt { get; set; }
        [DBFieldString] public string TeethCmt { get; set; }
        [DBFieldString] public string U1Cmt { get; set; }
        [DBFieldString] public string U2Cmt { get; set; }
        [DBFieldString] public string U3Cmt { get; set; }
        [DBFieldString] public string U4Cmt { get; set; }
        [DBFieldString] public string U5Cmt { get; set; }
        [DBFieldString] public string U6Cmt { get; set; }
        [DBFieldString] public string U7Cmt { get; set; }
        [DBFieldString] public string U8Cmt { get; set; }
        [DBFieldString] public string U9Cmt { get; set; }
        [DBFieldString] public string UseLengthCmt { get; set; }
        [DBFieldString] public string XInfluenceCmt { get; set; }
        [DBFieldString] public string ZConflictCmt { get; set; }
        [DBFieldString] public string ZInfluenceCmt { get; set; }
        [DBFieldString] public string ZMaxCmt { get; set; }
        [DBFieldString] public string ZMinCmt { get; set; }
        [DBFieldString] public string ZNoseCmt { get; set; }
        #endregion

        /// <summary>
        /// Leaves Nr at 0 and every field unset.
        /// </summary>
        public Mask() : base() { }
        /// <summary>
        /// Passes the provider and key to MaskBase, which stores _activeNr in Nr. The other fields
        /// stay empty until a fill method runs.
        /// </summary>
        public Mask(WTDataProvider _wtdp, int _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// Diese Methode ist für eventuelle Sonderfälle beim Befüllen im Falle der Abfrage aus der Katalogdatenbank gedacht
        /// </summary>
        /// <param name="dr"></param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // base-Methode mit der gleichen Signatur befüllt die gleichen Felder wie FillDataFromCatalog() .
            base.FillDataFromWTDataSet(dr);

            // Die Unterscheidung hier: Diese Methode wird allgemein in der Software verwendet, z.B. wenn eine interne Maske angelegt/kopiert wird.
            // die Methode FillDataFromCatalog nur an dem einzigen Ort bei einem Pull/Push!!!
            // Im Bedarfsfall Sonderbehandlung möglich.
            ReplaceDataFromCatalog(dr);
        }

        /// <summary>
        /// Factory for the IUpdatableFromCat contract. It returns an unfilled Mask whose Nr is
        /// keyvalue, typed as WTDataBound; the empty initializer sets nothing.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue) => new Mask(wtdp, keyvalue) { };

        /// <summary>
        /// Catalog loads take the same path as general loads. Anything put into
        /// FillDataFromWTDataSet or ReplaceDataFromCatalog affects both, while catalog-only
        /// handling would have to go into this method.
        /// </summary>
        public void FillDataFromCatalog(DataRow dr) => FillDataFromWTDataSet(dr);

        /// <summary>
        /// Runs twice per FillDataFromWTDataSet call: once from inside the MaskBase fill through
        /// virtual dispatch, and once directly. Any step added here must therefore give the same
        /// result when repeated on the same row.
        /// </summary>
        public override void ReplaceDataFromCatalog(DataRow dr)
        {
            // Sets Text only. Nr and Code are left untouched here, so a replace alone keeps the
            // existing key and code.
            base.ReplaceDataFromCatalog(dr);

            // One assignment per declared property, all 52 in the same order as the declarations
            // above.
            AdaptCmt = WTDataProvider.GetFieldValueAsString(dr, "AdaptCmt");
            AdapterCmt = WTDataProvider.GetFieldValueAsString(dr, "AdapterCmt");
            AddOnCmt = WTDataProvider.GetFieldValueAsString(dr, "AddOnCmt");
            AdjArcCmt = WTDataProvider.GetFieldValueAsString(dr, "AdjArcCmt");
            AdjDMCmt = WTDataProvider.GetFieldValueAsString(dr, "AdjDMCmt");
            AdjZCmt = WTDataProvider.GetFieldValueAsString(dr, "AdjZCmt");
            ArcInfluenceCmt = WTDataProvider.GetFieldValueAsString(dr, "ArcInfluenceCmt");
            CArcCmt = WTDataProvider.GetFieldValueAsString(dr, "CArcCmt");
            CFreeArcCmt = WTDataProvider.GetFieldValueAsString(dr, "CFreeArcCmt");
            CLengthCmt = WTDataProvider.GetFieldValueAsString(dr, "CLengthCmt");
            ClutchCmt = WTDataProvider.GetFieldValueAsString(dr, "ClutchCmt");
            CMainArcCmt = WTDataProvider.GetFieldValueAsString(dr, "CMainArcCmt");
            CoolentCmt = WTDataProvider.GetFieldValueAsString(dr, "CoolentCmt");
            CRadiusCmt = WTDataProvider.GetFieldValueAsString(dr, "CRadiusCmt");
            CutterCmt = WTDataProvider.GetFieldValueAsString(dr, "CutterCmt");
            CWidthCmt = WTDataProvider.GetFieldValueAsString(dr, "CWidthCmt");
            DesignCmt = WTDataProvider.GetFieldValueAsString(dr, "DesignCmt");
            DMCCmt = WTDataProvider.GetFieldValueAsString(dr, "DMCCmt");
            DMChangeCmt = WTDataProvider.GetFieldValueAsString(dr, "DMChangeCmt");
            DMConflictCmt = WTDataProvider.GetFieldValueAsString(dr, "DMConflictCmt");
            DMMaxCmt = WTDataProvider.GetFieldValueAsString(dr, "DMMaxCmt");
            DMMinCmt = WTDataProvider.GetFieldValueAsString(dr, "DMMinCmt");
            DMNoseCmt = WTDataProvider.GetFieldValueAsString(dr, "DMNoseCmt");
            KeyWordCmt = WTDataProvider.GetFieldValueAsString(dr, "KeyWordCmt");
            LengthCmt = WTDataProvider.GetFieldValueAsString(dr, "LengthCmt");
            MatchCCmt = WTDataProvider.GetFieldValueAsString(dr, "MatchCCmt");
            MIDCmt = WTDataProvider.GetFieldValueAsString(dr, "MIDCmt");
            MultiCCmt = WTDataProvider.GetFieldValueAsString(dr, "MultiCCmt");
            NameGivingCmt = WTDataProvider.GetFieldValueAsString(dr, "NameGivingCmt");
            NeckDiaCmt = WTDataProvider.GetFieldValueAsString(dr, "NeckDiaCmt");
            SenseCmt = WTDataProvider.GetFieldValueAsString(dr, "SenseCmt");
            SortCmt = WTDataProvider.GetFieldValueAsString(dr, "SortCmt");
            SpinArcCmt = WTDataProvider.GetFieldValueAsString(dr, "SpinArcCmt");
            SpinDirCmt = WTDataProvider.GetFieldValueAsString(dr, "SpinDirCmt");
            StandardCmt = WTDataProvider.GetFieldValueAsString(dr, "StandardCmt");
            TeethCmt = WTDataProvider.GetFieldValueAsString(dr, "TeethCmt");
            U1Cmt = WTDataProvider.GetFieldValueAsString(dr, "U1Cmt");
            U2Cmt = WTDataProvider.GetFieldValueAsString(dr, "U2Cmt");
            U3Cmt = WTDataProvider.GetFieldValueAsString(dr, "U3Cmt");
            U4Cmt = WTDataProvider.GetFieldValueAsString(dr, "U4Cmt");
            U5Cmt = WTDataProvider.GetFieldValueAsString(dr, "U5Cmt");
            U6Cmt = WTDataProvider.GetFieldValueAsString(dr, "U6Cmt");
            U7Cmt = WTDataProvider.GetFieldValueAsString(dr, "U7Cmt");
            U8Cmt = WTDataProvider.GetFieldValueAsString(dr, "U8Cmt");
            U9Cmt = WTDataProvider.GetFieldValueAsString(dr, "U9Cmt");
            UseLengthCmt = WTDataProvider.GetFieldValueAsString(dr, "UseLengthCmt");
            XInfluenceCmt = WTDataProvider.GetFieldValueAsString(dr, "XInfluenceCmt");
            ZConflictCmt = WTDataProvider.GetFieldValueAsString(dr, "ZConflictCmt");
            ZInfluenceCmt = WTDataProvider.GetFieldValueAsString(dr, "ZInfluenceCmt");
            ZMaxCmt = WTDataProvider.GetFieldValueAsString(dr, "ZMaxCmt");
            ZMinCmt = WTDataProvider.GetFieldValueAsString(dr, "ZMinCmt");
            ZNoseCmt = WTDataProvider.GetFieldValueAsString(dr, "ZNoseCmt");
        }
    }
}
