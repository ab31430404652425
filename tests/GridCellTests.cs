/*
 * Checks what the two custom grid columns format their values as, each time in a fresh one-column,
 * one-row DataGridView built by Cell. The Done column must return the very Resource bitmaps. The
 * Progress column must return a bitmap filled in proportion to its value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SetupGrid.Tests {
    public class GridCellTests {
        static DataGridViewCell Cell(DataGridViewColumn column, object value) {
            DataGridView grid = new DataGridView();
            grid.Columns.Add(column);
            grid.Rows.Add();
            grid.Rows[0].Cells[0].Value = value;
            return grid.Rows[0].Cells[0];
        }

        [Fact]
        public void DoneCellShowsTheIconOfItsValue() {
            // Assert.Same requires the shared static bitmaps, not copies: -1 gives Error, 100
            // gives DoneCheck and 40 gives Play, while 0, null and DBNull give no image and a
            // string throws InvalidCastException.
            Assert.Same(Properties.Resource.Error, Cell(new DataGridViewDoneColumn(), -1).FormattedValue);
            Assert.Same(Properties.Resource.DoneCheck, Cell(new DataGridViewDoneColumn(), 100).FormattedValue);
            Assert.Same(Properties.Resource.Play, Cell(new DataGridViewDoneColumn(), 40).FormattedValue);
            Assert.Null(Cell(new DataGridViewDoneColumn(), 0).FormattedValue);
            Assert.Null(Cell(new DataGridViewDoneColumn(), null).FormattedValue);
            Assert.Null(Cell(new DataGridViewDoneColumn(), DBNull.Value).FormattedValue);
            Assert.Throws<InvalidCastException>(() => Cell(new DataGridViewDoneColumn(), "100").FormattedValue);
        }

        [Fact]
        public void ProgressCellFillsItsBarToThePercent() {
            Bitmap bar = (Bitmap)Cell(new DataGridViewProgressColumn(), 40).FormattedValue;
            // With a value of 40 the fill must stop between x 39 and x 40: on row 8, pixel 39 is
            // drawn and pixel 40 is fully transparent.
            Assert.NotEqual(0, bar.GetPixel(39, 8).A);
            Assert.Equal(0, bar.GetPixel(40, 8).A);
            Assert.Null(Cell(new DataGridViewProgressColumn(), DBNull.Value).FormattedValue);
        }
    }
}
