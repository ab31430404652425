/*
 * Two image columns turn an integer cell value into a picture: one draws a green bar for a
 * percentage, the other picks a status icon. Each column sets its own cell type as the template,
 * and that cell's GetFormattedValue override builds the image at display time. A null or DBNull
 * value shows no image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SetupGrid {
	public class DataGridViewProgressColumn : DataGridViewImageColumn {
		public DataGridViewProgressColumn() {
			this.CellTemplate = new DataGridViewProgressCell();
		}
	}

	public class DataGridViewProgressCell : DataGridViewImageCell {
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context) {
			if (value != null && value != DBNull.Value) {
				// A bar 100 pixels wide, filled to the boxed int percent.
				Bitmap bar = new Bitmap(100, 16);
				using (Graphics g = Graphics.FromImage(bar)) {
					// The filled width equals the value in pixels, so 42 fills 42 of the 100
					// pixels; the cast throws unless the value is a boxed int.
					g.FillRectangle(Brushes.Green, 0, 0, (int)value, bar.Height);
				}
				return bar;
			}
			return null;
		}
	}

	public class DataGridViewDoneCell : DataGridViewImageCell {
		public DataGridViewDoneCell() {
		}
	
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context) {
			if (value != null && value != DBNull.Value) {
				// -1 shows Error, 0 shows nothing, 100 shows DoneCheck, and any other value, such
				// as 50, shows Play.
				switch ((int)value) {
					case -1:
							return Properties.Resource.Error;
					case 0:
							return null;
					case 100:
							return Properties.Resource.DoneCheck;
					default:
							return Properties.Resource.Play;
				}
			}
			return null;
		}
	}

	public class DataGridViewDoneColumn : DataGridViewImageColumn {
		public DataGridViewDoneColumn() {
			this.CellTemplate = new DataGridViewDoneCell();
		}
	}
}
