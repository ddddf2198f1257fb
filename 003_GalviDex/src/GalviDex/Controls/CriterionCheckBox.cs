/*
 * A check box that mirrors its state into an optional Criterion: each CheckedChanged passes
 * CriterionChecked to Criterion.Set, and ReverseLogic inverts the mapping.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Controls
{
    public class CriterionCheckBox : CheckBox
    {
        public Criterion Criterion { get; set; }
        public bool ReverseLogic { get; set; }  // Reverses the CheckBox logic if set to true.

        protected bool CriterionChecked
        {
            get
            {
                // XOR flips the value only when ReverseLogic is true: Checked false with
                // ReverseLogic true gives true.
                return this.ReverseLogic ^ this.Checked;
            }
            set
            {
                this.Checked = value ^ this.ReverseLogic;
            }
        }

        public CriterionCheckBox()
        {
            this.ReverseLogic = false;
            this.Initialize();
        }

        private void Initialize()
        {
            this.CheckedChanged += new EventHandler(CriterionCheckBox_CheckedChanged);
        }

        private void CriterionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // With no Criterion attached, state changes are ignored.
            if (Criterion != null)
            {
                Criterion.Set(CriterionChecked);
            }
        }

    }
}
