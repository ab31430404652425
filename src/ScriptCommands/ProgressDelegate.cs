/*
 * Signature for a callback that receives one integer indicator and returns nothing.
 */
namespace SetupGrid.ScriptCommands {
	public delegate void ProgressDelegate(int indicator);
}
