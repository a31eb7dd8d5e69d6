/*
 * Widens the last visible column so the visible columns fill the grid's width. This runs on every
 * resize, and ForceResize lets callers trigger it on demand.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DordaRa
{
    public class CustomDataGridView : DataGridView
    {

        public void ForceResize()
        {
            OnResize(new EventArgs());
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.Columns.Count == 0)
                return;

            DataGridViewColumn oLastColumn = null;

            foreach (DataGridViewColumn oCol in this.Columns)
                if (oCol.Visible)
                    oLastColumn = oCol;

            if (oLastColumn == null)
                return;

            // Size the column to its content first, so any extra space is added on top of its
            // natural width.
            oLastColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            this.AutoResizeColumn(oLastColumn.Index);

            int iAllColsWidth = this.Columns.Cast<DataGridViewColumn>().Where(oCol => oCol.Visible).Select(oCol => oCol.Width).Sum();

            // For example, a grid 500 wide with columns totalling 400 leaves 97.
            int iSpace = this.Size.Width - iAllColsWidth - 3;

            if (this.VerticalScrollBar.Visible)
                iSpace -= this.VerticalScrollBar.Width;

            // If there is no room to spare, the column keeps its content-fitted width.
            if (iSpace > 0)
            {
                int iLastColWidth = oLastColumn.Width + iSpace;

                // The column must stop auto-sizing, or the Width set below would not hold.
                oLastColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                oLastColumn.Width = iLastColWidth;
            }
        }
    }
}
