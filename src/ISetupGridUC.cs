/*
 * Contract for a control that loads and saves a SetupDS, starts and stops setup, and raises
 * start/finish events.
 */
using System;
using System.Windows.Forms;

namespace SetupGrid {
	public interface ISetupGridUC {
		SetupDS DataSet { get; }
		void Load();
		void Save();

		bool HaltSetup { get; }
		void StartSetup();
		void StopSetup(bool stop);
		bool InProgress { get; }

		event EventHandler ProgressFinished;
		event EventHandler ProgressStarted;

	}
}
