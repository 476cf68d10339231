/*
 * Stand-in for the records desktop's patient library (CSS_Patient): the current patient and the
 * sink the desktop asks before and after a patient change, with the members the plug-in and
 * RenbeLia call.
 */
using System;

namespace CSS_Patient
{
	/// <summary>The desktop's current patient (service "CSS_Patient.Patient").</summary>
	public interface ICSS_Patient
	{
		/// <summary>Patient number (DFN); 0 when no patient is selected.</summary>
		int Handle { get; }
		string Name { get; }
		DateTime DOB { get; }
	}

	/// <summary>Patient-change sink: Pending asks whether a change may go ahead, then Committed or Canceled.</summary>
	public interface ICSS_PatientEvents
	{
		/// <summary>Returns why the change should wait (e.g. unsaved entry), or "" when it may go ahead.</summary>
		string Pending(bool Silent);
		void Committed();
		void Canceled();
	}
}
