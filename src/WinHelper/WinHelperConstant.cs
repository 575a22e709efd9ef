/*
 * Fixed layout sizes for building controls and grids, exposed as static read-only properties that
 * each return a literal, so callers cannot change them at run time.
 */
using System.Windows;


namespace Vallevan.WinHelper{
	/// <summary>
	/// Summary of WinHelperConstant.
	/// </summary>
	public class WinHelperConstant{
		public static int MaximumControlWidth {get{return 50;}}
		public static int MaximumGridWidth {get{return 85;}}
		public static int CharacterGridLength {get{return 8;}}
		public static int CharacterLength {get{return 9;}}
		public static int ControlHeight {get{return 24;}}
		public static int ButtonsLength {get{return 75;}}
		public static int VerticalSeparation {get{return 3;}}
		public static int CharacterUltraGridLength {get{return 7;}}
	}
}
