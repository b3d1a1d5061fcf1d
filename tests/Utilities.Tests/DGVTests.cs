/*
 * Checks the DGV row-selection helpers on a live grid of three rows whose first column is hidden.
 * The tests cover selecting by index and by a column value, stepping to the next row with
 * wrap-around, and what negative and too-large indexes do.
 */
using System.Windows.Forms;
using Xunit;

namespace Utilities.Tests
{
	public class DGVTests
	{
		/// <summary>
		/// Shows a grid of rows with Id 10, 20 and 30 on a form, its first column hidden, and
		/// runs test on it on the UI thread.
		/// </summary>
		private static void WithGrid(System.Action<DataGridView> test)
		{
			UiThread.Run(() =>
			{
				using (Form form = new Form())
				{
					DataGridView dgv = new DataGridView();
					dgv.AllowUserToAddRows = false;
					dgv.Columns.Add("Hidden", "Hidden");
					dgv.Columns.Add("Id", "Id");
					dgv.Columns[0].Visible = false;
					dgv.Rows.Add(1, 10);
					dgv.Rows.Add(2, 20);
					dgv.Rows.Add(3, 30);
					form.Controls.Add(dgv);
					form.Show();
					// Processes the messages queued by showing the form before the test touches
					// the grid.
					Application.DoEvents();
					test(dgv);
				}
			});
		}

		[Fact]
		public void SelectsRowsByIndexValueAndNext()
		{
			WithGrid(dgv =>
			{
				DGV.SelectRow(dgv, 1);
				Assert.Equal(1, dgv.CurrentCell.RowIndex);
				// Column 0 is hidden, so the current cell lands in column 1, the first visible
				// one.
				Assert.Equal(1, dgv.CurrentCell.ColumnIndex);
				Assert.True(dgv.Rows[1].Selected);

				DGV.SelectNextRow(dgv, false);
				Assert.Equal(2, dgv.CurrentCell.RowIndex);
				DGV.SelectNextRow(dgv, false);
				// From the last row, SelectNextRow with false goes back to row 0.
				Assert.Equal(0, dgv.CurrentCell.RowIndex);

				DGV.SelectRow(dgv, "Id", 30);
				Assert.Equal(2, dgv.CurrentCell.RowIndex);
				Assert.True(dgv.Rows[2].Selected);
			});
		}

		[Fact]
		public void NegativeIndexClearsAndIndexPastTheEndIsIgnored()
		{
			WithGrid(dgv =>
			{
				DGV.SelectRow(dgv, 1);
				// Index 3 is past the end of the three rows, so the earlier selection of row 1
				// stays.
				DGV.SelectRow(dgv, 3);
				Assert.Equal(1, dgv.CurrentCell.RowIndex);

				DGV.SelectRow(dgv, -1);
				Assert.Empty(dgv.SelectedRows);
				Assert.Empty(dgv.SelectedCells);
			});
		}
	}
}
