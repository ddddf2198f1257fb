using System;
using System.Collections;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;

namespace Datos.WTTechnology
{
    /// <summary>
    /// The cutting data of a tool or part, one row each: material class, material, type of cut,
    /// S, F, ap, ae, Vc, fz and coolant. In select mode OK makes the chosen row the active cut data
    /// (TempSettings); the row that is active already is preselected.
    /// </summary>
    public partial class CuttingDataForm : Form
    {
        private readonly bool selectMode;

        public CuttingDataForm(WTDataProvider wtdp, WTEntity entity, bool selectMode)
        {
            InitializeComponent();
            this.selectMode = selectMode;
            btnOK.Visible = selectMode;
            ToolPartBase toolPart = (ToolPartBase)entity;
            Text = "Cutting data: " + toolPart.CutDataEntityDescription;
            IList cutData;
            // The 2010 format (major version 6) has the type of cut.
            if (!wtdp.IsWT2010AndAbove)
            {
                cutData = toolPart.CutDataList;
                dgvCutData.Columns.Remove(colTypeOfCut);
            }
            else
                cutData = toolPart.CutDataList10;
            dgvCutData.DataSource = cutData;
        }

        /// <summary>
        /// The chosen row's cut data, null when there is none.
        /// </summary>
        public CutData SelectedCutData
        {
            get { return dgvCutData.CurrentRow == null ? null : (CutData)dgvCutData.CurrentRow.DataBoundItem; }
        }

        private void CuttingDataForm_Shown(object sender, EventArgs e)
        {
            int? active = TempSettings.GetInstance().ActiveCutDataNrT;
            foreach (DataGridViewRow row in dgvCutData.Rows)
                if (((CutData)row.DataBoundItem).Nr == active)
                    dgvCutData.CurrentCell = row.Cells[0];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SelectedCutData == null)
                return;
            SelectedCutData.StoreActiveCutDataNrPT();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The material column shows the material's own description.
        /// </summary>
        private void dgvCutData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == colMaterial.Index && e.RowIndex >= 0)
            {
                Material material = ((CutData)dgvCutData.Rows[e.RowIndex].DataBoundItem).Material;
                e.Value = material == null ? "" : material.Description;
            }
        }

        private void dgvCutData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (selectMode && e.RowIndex >= 0)
                btnOK.PerformClick();
        }
    }
}
