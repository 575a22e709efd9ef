using System.Windows.Forms;

namespace Vallevan.WinHelper{
	/// <summary>
	/// Summary DkButtonColumn.
	/// </summary>
	public class DkButtonColumn:Button{
		/// <summary>
		/// Name of the prompt to open; null until it is set.
		/// </summary>
		private string myPromptName;
		/// <summary>
		/// The PromptName to open.
		/// </summary>
		public string PromptName{
			get{
				return myPromptName;
			}
			set{
				myPromptName=value;
			}
		}
	}
}
