using System;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Controls
{
    public delegate void BNDroppedDownEventHandler(object sender, EventArgs e);
    public delegate void BNMeasureItemEventHandler(object sender, MeasureItemEventArgs e);
    public delegate void BNDrawItemEventHandler(object sender, DrawItemEventArgs e);

    /// <summary>
    /// Rozhrani pro formuláře jejichz data uzivatel edtiuje 
    /// 
    /// Procedury tohoto rozhrani slouzi k zachovani ( save )
    /// a obnoveni (restore) uzivatelemdefinovaneho vyberu do a z editierovanych dat
    /// </summary>
    public interface IAppUserSelectable
    {
      /// <summary>
      /// Save and restore should only act while this flag is true.
      /// </summary>
      bool AppUserSelectionOperationsEnabled { get; set; }

      /// <summary>
      /// jmeno promenne do ktere se uzivatelsky vyber zapocita
      /// </summary>
      string SelPropertyName { get; set; }

      
      /// <summary>
      /// ulozi uzivatelsky vyber do X promenne
      /// </summary>
      void SaveAppUserSelection();
      /// <summary>
      /// obnovi uzivatelsky vyber z X promenne
      /// </summary>
      void RestoreAppUserSelection();
    }
 

    /// <summary>
    /// Caret or selection anchors for moving text.
    /// </summary>
    public enum Position { Start, End, SelectionStart, SelectionEnd }

  
    /// <summary>
    /// Rozhrani  controlu , schopného interagovat s ADO.NET ( DataTable , DataSet )
    /// </summary>
    public interface IBoundControl
    {
        string DataMember { get; set; }
        bool TextChangedProcessing { get; set; }
        /// <summary>
        /// A forbidden control should refuse data operations.
        /// </summary>
        bool IsForbidden { get; set; }

        /// <summary>
        /// The bound value is what sits in the data source; GetValueAsObject gives what the control
        /// shows.
        /// </summary>
        object GetBoundValueAsObject();
        object GetValueAsObject();

        void UpdateBoundValue();

        void DisplayAsValid();

        void DisplayAsInvalid();

        /// <summary>
        /// checkFocused lets callers limit operations to the focused control.
        /// </summary>
        bool DataOperationsAllowed(bool checkFocused);
    }
    /// <summary>
    /// Kriterium pro filtrovani zdroje dat pro cmbo eventuelne grid 
    /// </summary>
    public interface ICriterion
    {
        event EventHandler FilterChanged;

        string Name { get; set; }

        /// <summary>
        /// When HasValue is false, FilterString should add nothing to the filter.
        /// </summary>
        bool HasValue { get; }

        string FilterString { get;}
    }


    /// <summary>
    /// Rozhrani pro poskytovatele sluzby nove dodaného Entity_ID po vytvoreni entity trebas v katalogu
    /// </summary>
    public interface INewDataApplicable 
    {
        /// <summary>
        /// The new ID comes as a string even where keys elsewhere are int.
        /// </summary>
        void ApplyNewData(string newID);
    }

   internal interface ISpannedCell
    {
        /// <summary>
        /// A span of 1 means no merge; OwnerCell is the cell that draws the merged area.
        /// </summary>
        int ColumnSpan { get; }
        int RowSpan { get; }
        DataGridViewCell OwnerCell { get; }
    }

    /// <summary>
    /// Textovy string definujici filter pro data
    /// </summary>
    public interface IStringFiltered
    {
        /// <summary>
        /// Lower-case name; implementers must keep this exact member name.
        /// </summary>
        string filter { get; set; }
    }
}
