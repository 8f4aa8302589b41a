using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Column header cell that draws a check box. Its Value holds the checked state; a click on
    /// the box flips it and raises OnCheckBoxClicked with the new state.
    /// </summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        private Rectangle m_checkBoxBounds;

        public event CheckBoxClickedHandler OnCheckBoxClicked;

        private bool IsChecked
        {
            get { return (Value is bool) && (bool)Value; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The bool Value is not drawn as text; only the background and borders are painted.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, null, null, errorText,
                cellStyle, advancedBorderStyle, paintParts);
            Size size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            Point location = new Point(cellBounds.X + (cellBounds.Width - size.Width) / 2, cellBounds.Y + (cellBounds.Height - size.Height) / 2);
            m_checkBoxBounds = new Rectangle(location.X - cellBounds.X, location.Y - cellBounds.Y, size.Width, size.Height);
            CheckBoxRenderer.DrawCheckBox(graphics, location, IsChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // e.Location is relative to the cell, as are the stored box bounds.
            if (m_checkBoxBounds.Contains(e.Location))
            {
                Value = !IsChecked;
                if (OnCheckBoxClicked != null)
                {
                    OnCheckBoxClicked(IsChecked);
                }
                if (DataGridView != null)
                {
                    DataGridView.InvalidateCell(this);
                }
            }
            base.OnMouseClick(e);
        }
    }
}
