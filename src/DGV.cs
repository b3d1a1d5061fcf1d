/*
 * Moves the current cell and row selection of a DataGridView, always landing on the first visible
 * column. SelectNextRow steps one row down, SelectRow jumps to an index, and the column overload
 * finds rows by an integer cell value and hands each hit to the index overload.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    public class DGV
    {
        public static void SelectNextRow (DataGridView dgv, bool wrap)
        {
            if (dgv.Rows.Count == 0)
            {
                return;
            }

            // select 1st cell in the 1st visible column
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                if (dgv.Columns[i].Visible)
                {
                    // Steps from the current cell's row; past the last row the selection goes back
                    // to row 0.
                    int row = dgv.CurrentCell.RowIndex;

                    if ((row + 1) < dgv.Rows.Count)
                    {
                        dgv.CurrentCell = dgv[i, row + 1];
                    }
                    else
                    {
                        dgv.CurrentCell = dgv[i, 0];
                    }
                    
                    return;
                }
            }
        }

        public static void SelectRow (DataGridView dgv, int index)
        {
            // An index at or past the row count leaves everything unchanged, while a negative
            // index clears the selection instead of moving the current cell.
            if (index >= dgv.Rows.Count)
            {
                return;
            }

            if (index < 0)
            {
                dgv.ClearSelection ();
                return;
            }

            // select 1st cell in the 1st visible column
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                if (dgv.Columns[i].Visible)
                {
                    dgv.CurrentCell = dgv[i, index];
                    dgv.Rows[index].Selected = true;
                    return;
                }
            }
        }

        public static void SelectRow (DataGridView table, string column, int value)
        {
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Each cell value is cast to int, and every matching row is selected in turn,
                    // so with duplicate values the last match ends as the current cell.
                    if ((int) table.Rows[i].Cells[column].Value == value)
                    {
                        SelectRow (table, i);
                    }
                }
            }
        }
    }
}
