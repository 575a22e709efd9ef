using System;
using System.Data;

namespace Vallevan.WinHelper{
	/// <summary>
	/// EventArgsDkButton eventArgument that helps
	/// to inform to the references what row is pressed.
	/// </summary>
	public class EventArgsDkButton : System.EventArgs{
		public int row;
		public DataRow drow;
		/// <summary>
		/// Carries the index and DataRow of the grid row whose button was pressed.
		/// </summary>
		public EventArgsDkButton(int i,DataRow myDrow){
			row=i;
			drow=myDrow;
		}
	}
}
