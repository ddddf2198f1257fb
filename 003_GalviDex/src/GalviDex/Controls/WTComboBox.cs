using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Controls
{
    /// <summary>
    /// A combo box that tells before its data source changes (DataSourceChanging), and the colours
    /// it shows while active and while disabled. DataSourceChanged comes once the box has taken the new source and
    /// selected in it, also where the runtime's combo box raises it before.
    /// </summary>
    public class WTComboBox : ComboBox
    {
        public new static Color DefaultBackColor
        {
            get { return SystemColors.Window; }
        }

        public static Color DefaultDisabledBackColor
        {
            get { return SystemColors.Control; }
        }

        public event EventHandler DataSourceChanging;

        public new event EventHandler DataSourceChanged;

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (DataSourceChanging != null)
                    DataSourceChanging(this, EventArgs.Empty);
                base.DataSource = value;
                if (DataSourceChanged != null)
                    DataSourceChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A text box whose text sets a criterion, e.g. the filter of a search form.
    /// </summary>
    public class CriterionTextBox : TextBox
    {
        public Criterion Criterion { get; set; }
    }
}
