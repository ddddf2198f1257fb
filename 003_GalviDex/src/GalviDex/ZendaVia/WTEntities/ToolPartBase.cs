/*
 * Shared base for tools and parts. It holds catalog and geometry fields with change notification,
 * lazily loaded cut-data lists, an optional cutter, and inserts that assign their own keys. Each
 * cut-data list is loaded for the parent value a subclass supplies and is reloaded whenever that
 * value differs from the list's current parent; every entry is stamped with this entity's MaskNr.
 * An insert either relies on the base insert or computes the next key as the last key plus one
 * inside a transaction. MaskNr also selects the operation types, and a static factory builds the
 * current tool or part from TempSettings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public abstract class ToolPartBase : RevisionedEntity
    {
        private short _MaskNr;
        private string _Design;
        private string _Sort;
        private float _DMC;
        private float _CLength;
        private float _CRadius;
        private float _CWidth;
        private string _Descript;
        private short _Teeth;
        private bool _NonMetric;
        /// <summary>
        /// Tool's constructor fills only one of these two, depending on the data version; the
        /// getters create either one on demand.
        /// </summary>
        protected CutDataList _CutDataList;
        protected CutDataList10 _CutDataList10;

        [DBFieldShort]
        public virtual short MaskNr
        {
            set
            {
                if (value != _MaskNr)
                {
                    _MaskNr = value;
                    OnPropertyChanged("MaskNr");
                }
            }

            get { return _MaskNr; }
        }

        [DBFieldString(DefaultValue = null)]
        public string Design
        {
            set
            {
                if (value != _Design)
                {
                    _Design = value;
                    OnPropertyChanged("Design");
                }
            }

            get { return _Design; }
        }

        [DBFieldString(DefaultValue = null)]
        public string Sort
        {
            set
            {
                if (value != _Sort)
                {
                    _Sort = value;
                    OnPropertyChanged("Sort");
                }
            }

            get { return _Sort; }
        }

        [DBFieldFloat]
        public float DMC
        {
            set
            {
                if (value != _DMC)
                {
                    _DMC = value;
                    OnPropertyChanged("DMC");
                }
            }

            get { return _DMC; }
        }

        [DBFieldFloat]
        public float CLength
        {
            set
            {
                if (value != _CLength)
                {
                    _CLength = value;
                    OnPropertyChanged("CLength");
                }
            }

            get { return _CLength; }
        }

        [DBFieldFloat]
        public float CRadius
        {
            set
            {
                if (value != _CRadius)
                {
                    _CRadius = value;
                    OnPropertyChanged("CRadius");
                }
            }

            get { return _CRadius; }
        }

        [DBFieldFloat]
        public float CWidth
        {
            set
            {
                if (value != _CWidth)
                {
                    _CWidth = value;
                    OnPropertyChanged("CWidth");
                }
            }

            get { return _CWidth; }
        }

        [DBFieldString(DefaultValue = null)]
        public string Descript
        {
            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }

            get { return _Descript; }
        }

        [DBFieldShort]
        public short Teeth
        {
            set
            {
                if (value != _Teeth)
                {
                    _Teeth = value;
                    OnPropertyChanged("Teeth");
                }
            }

            get { return _Teeth; }
        }

        [DBFieldBool()]
        public virtual bool NonMetric
        {
            set
            {
                if (value != _NonMetric)
                {
                    _NonMetric = value;
                    OnPropertyChanged("NonMetric");
                }
            }

            get { return _NonMetric; }
        }

        public virtual CutDataList CutDataList
        {
            get
            {
                // A new list starts at parent 0, so the first read loads it unless the parent
                // value is itself 0.
                if (_CutDataList == null)
                {
                    _CutDataList = new CutDataList(WTDP, 0);
                }
                if (_CutDataList.ParentId != CutDataListParentValue)
                {
                    _CutDataList.Load(CutDataListParentValue);
                    foreach (CutData cd in _CutDataList)
                    {
                        // Entries take this object's MaskNr only at load time; changing MaskNr
                        // later does not update a list that is already loaded.
                        cd.MaskNr = MaskNr;
                    }
                }
                return _CutDataList;
            }
        }

        /// <summary>
        /// Same lazy loading and MaskNr stamping as CutDataList, but for the newer cut-data layout.
        /// </summary>
        public virtual CutDataList10 CutDataList10
        {
            get
            {
                if (_CutDataList10 == null)
                {
                    _CutDataList10 = new CutDataList10(WTDP, 0);
                }
                if (_CutDataList10.ParentId != CutDataListParentValue)
                {
                    _CutDataList10.Load(CutDataListParentValue);
                    foreach (CutData10 cd in _CutDataList10)
                    {
                        cd.MaskNr = MaskNr;
                    }
                }
                return _CutDataList10;
            }
        }

        /// <summary>
        /// Key under which this entity's cut data is stored; Tool returns its Nr as an int.
        /// </summary>
        protected abstract int CutDataListParentValue { get; }

        protected Cutter _TPCutter;
        public virtual Cutter TPCutter
        {
            get
            {
                return _TPCutter;
            }
            set
            {
                _TPCutter = value;
            }
        }

        /// <summary>
        /// Empty unless overridden; Tool returns "2-Tools".
        /// </summary>
        public virtual string CutDataWTReportingLocation => "";

        public ToolPartBase() : base() { }

        public ToolPartBase(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// A plain insert does not retry with a new key; a WTDataBoundException is rethrown.
        /// </summary>
        public override long DBInsert()
        {
            return DBInsert(false);
        }

        /// <summary>
        /// because we have a special case when the KeyName values are out of sync, use special method
        /// </summary>
        /// <param name="insertNewIfExists"></param>
        /// <returns></returns>
        public virtual long DBInsert(bool insertNewIfExists)
        {
            // Holds the key read back after a normal insert, or last key + 1 on the retry path.
            long lastKey = 0;
            try
            {
                base.DBInsert();
                // Reads the key from the member named by GetKeyName, after base.DBInsert has run.
                lastKey = Convert.ToInt64(GetFieldOrPropertyValueByName(GetKeyName()));
            }
            catch (WTDataBoundException wtdbe)
            {
                // A WTDataBoundException is retried only when insertNewIfExists is set. The
                // highest existing key is fetched, incremented, assigned and inserted again; for
                // example, a last key of 120 gives the new row key 121. Without the flag, the
                // caught exception is thrown again.
                if (insertNewIfExists)
                {
                    DbConnection dbc = WTDP.GetConnection();
                    DbTransaction transact = dbc.BeginTransaction();
                    try
                    {
                        // The key lookup and the insert share one connection and one transaction.
                        lastKey = GetLastKey(null, true, dbc, transact, false) + 1;
                        SetKeyValue(lastKey);
                        AssignValuesToInsertParameters();
                        WTDP.ExecuteNonQuery(InsertCommand, dbc, transact, true);
                    }
                    catch (Exception ex)
                    {
                        throw new WTDataBoundException($"DBInsertNew transaction failed for {this}", ex);
                    }
                    finally
                    {
                        WTDP.ReleaseConnection(dbc);
                    }
                }
                else throw wtdbe;
            }
            return lastKey;
        }

        /// <summary>
        /// Always assigns its own key as last key + 1 before inserting, instead of reading back a
        /// generated key. It returns that key, and affected receives the row count reported by the
        /// insert.
        /// </summary>
        public override long DBInsert(out int affected)
        {
            DbConnection dbc = WTDP.GetConnection();
            DbTransaction transact = dbc.BeginTransaction();
            int lastKey;
            try
            {
                lastKey = GetLastKey(null, true, dbc, transact, false) + 1;
                SetKeyValue(lastKey);
                AssignValuesToInsertParameters();
                affected = WTDP.ExecuteNonQuery(InsertCommand, dbc, transact, true);
            }
            catch (Exception ex)
            {
                // Any failure, including one during the key lookup, is wrapped with this object's
                // ToString text. The connection is released in every case.
                throw new WTDataBoundException($"DBInsertNew transaction failed for {this}", ex);
            }
            finally
            {
                WTDP.ReleaseConnection(dbc);
            }

            return lastKey;
        }

        public override string ToString()
        {
            // Metric is the negation of NonMetric. For a Tool, whose NonMetric is already
            // inverted, Metric therefore shows the stored flag.
            return $"{base.ToString()}, Metric={!NonMetric}, DMC={DMC}, Teeth={Teeth}, CWidth={CWidth}, MaskNr={MaskNr}";
        }

        public OperationTypes GetOperationType()
        {
            // Masks 1-4 give Drilling|Reaming, 5-6 give Milling|Planen|Slot, 7 gives Screw, 13-14
            // give Center|Drilling, and 15 gives Lathe. Any other mask returns 0, meaning no
            // flags.
            switch (MaskNr)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    return OperationTypes.Drilling | OperationTypes.Reaming;
                case 5:
                case 6:
                    return OperationTypes.Milling | OperationTypes.Planen | OperationTypes.Slot;
                case 7:
                    return OperationTypes.Screw;
                case 13:
                case 14:
                    return OperationTypes.Center | OperationTypes.Drilling;
                case 15:
                    return OperationTypes.Lathe;
                default:
                    return 0;
            }
        }

        public virtual void ReplaceDataFromCatalog(DataRow dr)
        {
            // Overwrites all ten catalog fields from the row through the property setters, so each
            // changed value raises its notification. Because NonMetric is virtual, on a Tool the
            // value passes through the inverting setter.
            MaskNr = WTDataProvider.GetFieldValueAsShort(dr, "MaskNr");
            Design = WTDataProvider.GetFieldValueAsString(dr, "Design");
            Sort = WTDataProvider.GetFieldValueAsString(dr, "Sort");
            DMC = WTDataProvider.GetFieldValueAsFloat(dr, "DMC");
            CLength = WTDataProvider.GetFieldValueAsFloat(dr, "CLength");
            CRadius = WTDataProvider.GetFieldValueAsFloat(dr, "CRadius");
            CWidth = WTDataProvider.GetFieldValueAsFloat(dr, "CWidth");
            Descript = WTDataProvider.GetFieldValueAsString(dr, "Descript");
            Teeth = WTDataProvider.GetFieldValueAsShort(dr, "Teeth");
            NonMetric = WTDataProvider.GetFieldValueAsBool(dr, "NonMetric");
        }

        public virtual string CutDataEntityDescription => $"{Nr} {Descript}";


        /// <summary>
        /// Resolves the entity currently in use from TempSettings. "Tool" and "Part" use their own
        /// active IDs, with null read as 0. Any other name returns null, and a null entityName
        /// throws; the comparison is case-sensitive.
        /// </summary>
        public static ToolPartBase GetCurrentToolPart(string entityName, WTDataProvider wtdp)
        {
            TempSettings tempSettings = TempSettings.GetInstance();

            ToolPartBase toolPart;
            if (entityName.Equals("Menu"))
            {
                // "Menu" prefers the tool. It switches to the part only when the tool number is
                // null or 0 and the active part ID is set and nonzero.
                toolPart = new Tool(wtdp, tempSettings.ActiveToolNr.GetValueOrDefault());
                if (tempSettings.ActiveToolNr.GetValueOrDefault() == 0 && tempSettings.ActivePartID != null && tempSettings.ActivePartID != 0)
                {
                    toolPart = new Part(wtdp, tempSettings.ActivePartID.Value);
                }
            }
            else if (entityName.Equals("Tool"))
            {
                toolPart = new Tool(wtdp, tempSettings.ActiveToolNr.GetValueOrDefault());
            }
            else if (entityName.Equals("Part"))
            {
                toolPart = new Part(wtdp, tempSettings.ActivePartID.GetValueOrDefault());
            }
            else
            {
                return null;
            }
            try
            {
                // A WTDataBoundException while loading turns into a null result; other exceptions
                // propagate.
                toolPart.FillData(false);
                return toolPart;
            }
            catch (WTDataBoundException)
            {
                return null;
            }
        }

    }
}
