using System.Windows.Forms;

namespace SetupGrid {
	/// <summary>
	/// The grid of SetupGridUC; the rows it shows are updated from the setup's worker thread.
	/// </summary>
	public class AsyncSetupGrid : DataGridView {
	}
}
