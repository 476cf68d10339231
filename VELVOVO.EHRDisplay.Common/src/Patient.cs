/*
 * The patient a parsed study belongs to: StudyParser fills the ICN and the full name.
 */
namespace VELVOVO.EHRDisplay.Common
{
	public class Patient
	{
		public string ICN { get; set; }

		public string FullName { get; set; }
	}
}
