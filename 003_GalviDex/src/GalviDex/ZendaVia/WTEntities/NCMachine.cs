/*
 * Represents an NC machine with a name, a description and command settings, each raising
 * PropertyChanged only when its value actually changes. Updates and deletes that affect rows
 * notify WTEntityChangeObserver, so listeners learn about machine changes. Insert can set a
 * temporary unique name and, once Nr is known, replace it with a localized numbered name. Helper
 * methods remove the machine's NC folders with their files, and clear rows in other tables that
 * refer to the machine.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using System.ComponentModel;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("NCMachines", KeyName="Nr")]
    public class NCMachine : WTEntity
    {
        private string _Name;
        private string _Descript;
        private string _CommandExe;
        private string _CommandParams;
        private string _CommandToolTip;


        /// <summary>
        /// Nr is redeclared to attach the autonumber mapping; the value is still kept by the base
        /// class.
        /// </summary>
        [DBFieldLong("Nr", Selectable = true, Copyable = false, Autonumber = true)]
        public override long Nr
        {
            get
            {
                return base.Nr;
            }
            set
            {
                base.Nr = value;
            }
        }


        [DBFieldString(DefaultValue = null)]
        public string Name
        {
            get { return _Name; }
            set
            {
                // Assigning an equal value raises no PropertyChanged, so bound controls see no
                // spurious changes.
                if (value != _Name)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string Descript
        {
            get { return _Descript; }
            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string CommandExe
        {
            get { return _CommandExe; }
            set
            {
                if (value != _CommandExe)
                {
                    _CommandExe = value;
                    OnPropertyChanged("CommandExe");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string CommandParams
        {
            get { return _CommandParams; }
            set
            {
                if (value != _CommandParams)
                {
                    _CommandParams = value;
                    OnPropertyChanged("CommandParams");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string CommandToolTip
        {
            get { return _CommandToolTip; }
            set
            {
                if (value != _CommandToolTip)
                {
                    _CommandToolTip = value;
                    OnPropertyChanged("CommandToolTip");
                }
            }
        }

        public NCMachine() : base() { }
        public NCMachine(WTDataProvider _wtdp, int machineNr = 0) : base(_wtdp) { Nr = machineNr; }

        /// <summary>
        /// Returns Nr after the insert, not the affected row count.
        /// </summary>
        public long DBInsert(bool generateNameIfEmpty = false)
        {
            int affected = 0;
            string generatedName = null;
            if (generateNameIfEmpty)
            {
                // Takes 20 of the 32 hex digits of a GUID without dashes, so the placeholder is
                // unlikely to clash with an existing name.
                generatedName = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
                if (string.IsNullOrEmpty(Name)) // don't overwrite name if user has entered it
                {
                    Name = generatedName;
                }
            }
            DBInsert(out affected);
            // The placeholder is replaced only if the insert wrote a row and Name still holds it,
            // so a user-entered name is kept. The new name is message 32 of the "NC" language set
            // directly followed by Nr; DBUpdate saves it and notifies observers.
            if (affected > 0 && generateNameIfEmpty && Name == generatedName)
            {
                Name = WTLanguage.GetInstance("NC", false).GetMsg(32) + Nr;                
                DBUpdate();
            }
            return Nr;
        }
        public override int DBUpdate()
        {
            int result = base.DBUpdate();
            if (result > 0)
            {
                // Listeners get the machine and its number only when rows were updated.
                WTEntityChangeObserver.GetInstance().NotifyNCMachineChanged(this, NrAsInt);
            }
            return result;
        }
        public override int DBDelete()
        {
            // The number is read before the delete; the notification then passes null as the
            // machine together with this number.
            int nrWas = NrAsInt;
            int result = base.DBDelete();
            if (result > 0)
            {
                WTEntityChangeObserver.GetInstance().NotifyNCMachineChanged(null, nrWas);
            }
            return result;
        }
        public bool HasNCFoldersAttached
        {
            get
            {
                // TOP 1 stops at the first matching folder; the result is true if any folder
                // refers to this machine.
                return WTDP.OpenDataTable("SELECT TOP 1 * FROM NCFolders WHERE NCMachineNr = {0}", Nr).Rows.Count > 0;
            }
        }
        public void RemoveAttachedNCFolders()
        {
            // Files are removed first because they are found through the join with NCFolders;
            // deleting the folders first would leave those files unmatched.
            WTDP.ExecuteNonQuery("DELETE FROM NCObjectsFiles WHERE Nr IN (SELECT NCObjectsFiles.Nr FROM NCFolders INNER JOIN NCObjectsFiles ON NCFolders.Nr = NCObjectsFiles.NCFolderNr WHERE NCFolders.NCMachineNr=@MachineNr);", new string[] { "MachineNr" }, new object[] { Nr });
            WTDP.ExecuteNonQuery("DELETE FROM NCFolders WHERE NCMachineNr=@MachineNr;", new string[] { "MachineNr" }, new object[] { Nr });
            
        }

        public void RemoveReferences()
        {
            // Rows in these four tables that refer to the machine are deleted.
            string[] affectedTables = {"NCMachineEditors", "NCMachinePath", "NCPorts", "NCRoleMachines"};
            foreach (string tableName in affectedTables)
            {
                    WTDP.ExecuteNonQuery(string.Format("DELETE FROM {0} WHERE NCMachineNr=@NCMachineNr", tableName), new string[] { "@NCMachineNr" }, new object[] { Nr });
            }
            // Location rows are kept; only their machine link is cleared to NULL.
            WTDP.ExecuteNonQuery("UPDATE Locations SET NCMachineNr=NULL WHERE NCMachineNr=@NCMachineNr", new string[] { "@NCMachineNr" }, new object[] { Nr });
        }
        
    }
}
