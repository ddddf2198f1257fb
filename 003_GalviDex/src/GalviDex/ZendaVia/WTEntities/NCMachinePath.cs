/*
 * Holds path settings for one pair of machine and NC object type: file path, path group and
 * template name, each raising PropertyChanged only on a real change. The static lookup finds the
 * row for such a pair and returns it fully loaded, or null when there is none.
 */
using System;
using GalviDex.Base;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("NCMachinePath", KeyName="Nr")]
    public class NCMachinePath : WTEntity
    {
        private string _FilePath;
        private string _FilePathGroup;
        private string _TemplateName;


        [DBFieldInt]
        public int NCMachineNr { get; set; }
        [DBFieldInt]
        public int NCObjectTypeNr { get; set; }


        [DBFieldString(DefaultValue = null)]
        public string FilePath
        {
            get { return _FilePath; }
            set {
                if (value != _FilePath) {
                    _FilePath = value;
                    OnPropertyChanged("FilePath");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string FilePathGroup
        {
            get { return _FilePathGroup; }
            set
            {
                if (value != _FilePathGroup)
                {
                    _FilePathGroup = value;
                    OnPropertyChanged("FilePathGroup");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string TemplateName
        {
            get { return _TemplateName; }
            set
            {
                if (value != _TemplateName)
                {
                    _TemplateName = value;
                    OnPropertyChanged("TemplateName");
                }
            }
        }

        public NCMachinePath() : base() { }
        public NCMachinePath(WTDataProvider _wtdp, int mpID) : base(_wtdp) { Nr = mpID; }
        
        /// <summary>
        /// Both arguments go through Convert.ToInt64, so numeric types and numeric strings are
        /// accepted and null becomes 0; the resulting numbers are written into the SQL text.
        /// </summary>
        public static NCMachinePath GetMachinePathByMachineAndObjectType(WTDataProvider wtdp, object NCMachineNr, object NCObjectTypeNr)
        {
            using (WTDataSet myDS = wtdp.OpenDataset(string.Format("SELECT Nr FROM NCMachinePath WHERE NCMachineNr={0} AND NCObjectTypeNr={1}", Convert.ToInt64(NCMachineNr), Convert.ToInt64(NCObjectTypeNr))))
            { 
                if (myDS.IsEmpty())
                {
                    // If no row matches, the method returns null instead of an empty entity.
                    return null;
                }
                // The entity is built from the Nr that was found and then loaded by
                // FillData(true); the dataset is disposed when the using block is left.
                NCMachinePath ncmp = new NCMachinePath(wtdp, myDS.GetFieldValueAsInt("Nr"));
                ncmp.FillData(true);
                return ncmp;
            }
        }
    }
}
