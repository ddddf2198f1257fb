/*
 * Represents a sub-mask row in MasksSub, keyed by the short autonumber Nr, with an optional mask
 * number, a code and a picture blob. It can be created from catalog rows and refreshed from them.
 */
using GalviDex.Base;
using System.Data;
using GalviDex.LogWork;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("MasksSub", KeyName="Nr")]
    public class MasksSub : WTDataBoundWithNumNoAutoKey, IUpdatableFromCat
    {
        [DBFieldShort(Autonumber=true)] public short Nr { get; set; }
        [DBFieldShort(DefaultValue=null)] public short? MaskNr { get; set; }
        [DBFieldString(DefaultValue=null)] public string MasksSubCode { get; set; }
        [DBFieldBLOB(DefaultValue=null)] public byte[] MasksSubPic { get; set; }

        public MasksSub() : base() { }

        public MasksSub(WTDataProvider _wtdp, int _activeNr)
            : base(_wtdp)
        {
            // The int key is narrowed to short to match the type of the Nr column.
            Nr = (short)_activeNr;
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValueAsShort(dr, "Nr");
            // ReplaceDataFromCatalog reads every non-key field, so a full fill and a catalog
            // replace differ only in whether Nr is read.
            ReplaceDataFromCatalog(dr);
        }

        #region IUpdatableFromCat Members
        /// <summary>
        /// Binds the new instance to the given wtdp.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new MasksSub(wtdp, keyvalue);
        }

        /// <summary>
        /// A catalog fill is the same as a full row fill and includes Nr.
        /// </summary>
        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromWTDataSet(dr);
        }
        
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            MaskNr = WTDataProvider.GetFieldValueAsShort(dr, "MaskNr");
            MasksSubCode = WTDataProvider.GetFieldValueAsString(dr, "MasksSubCode");
            MasksSubPic = WTDataProvider.GetFieldValueAsByteArray(dr, "MasksSubPic");
        }
        #endregion IUpdatableFromCat Members
    }
}
