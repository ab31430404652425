/*
 * Signature for a callback that takes no arguments and returns a bool.
 */
namespace SetupGrid.ScriptCommands {

	public delegate bool HaltDelegate();
}
