/*
 * Maps a date picker to a database value. With the check box shown, DBValue reads the date when
 * checked, otherwise DBNull, or DateTime.MinValue when EmptyAsNull is set. Setting it unchecks the
 * box for DBNull, for that MinValue marker or for dates outside MinDate to MaxDate; without the
 * box, out-of-range dates become the current time.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Vallevan.Win{
	/// <summary>
	/// Summary of DBDateTimePicker.
	/// </summary>
	public class DBDateTimePicker : DateTimePicker{
		bool m_EmptyAsNull;
		public DBDateTimePicker(){
		}
		[Browsable(false)]
		public object DBValue{
			get{
				if (this.ShowCheckBox==true){
					if (Checked){
						return Value;
					}else{
						if (m_EmptyAsNull){
							return DateTime.MinValue;
						}else{
							return System.DBNull.Value;
						}
					}
				}else{
					return Value;
				}
			}
			set{
				// Reset first so each assignment starts checked; every early return below unchecks
				// it again.
				Checked=true;
				if (Convert.IsDBNull(value)){
					Checked=false;
					return;
				}
				if ((this.ShowCheckBox==true) && (m_EmptyAsNull==true)){
					if (Convert.ToDateTime(value).Equals(DateTime.MinValue)){
						Checked=false;
						return;
					}
				}
				// DateTime.MinValue with EmptyAsNull off still unchecks here, as MinDate is never
				// below 1753.
				if (this.ShowCheckBox==true){
					if ((Convert.ToDateTime(value)<this.MinDate) ||
						(Convert.ToDateTime(value)>this.MaxDate)){
						Checked=false;
						return;
					}
				}
				if ((this.ShowCheckBox==false) && (m_EmptyAsNull==true)){
					if ((Convert.ToDateTime(value)<this.MinDate) ||
						(Convert.ToDateTime(value)>this.MaxDate)){
						this.Value=System.DateTime.Now;
						return;
					}
				}
				if ((this.ShowCheckBox==false)){
					if ((Convert.ToDateTime(value)<this.MinDate) ||
						(Convert.ToDateTime(value)>this.MaxDate)){
						this.Value=System.DateTime.Now;
						return;
					}
				}
				Value=Convert.ToDateTime(value);
			}
		}
		/// <summary>
		/// EmptyAsNull property gets or sets value data Empty to return DateTime.MinValue
		/// </summary>
		[Browsable(false)]
		public bool EmptyAsNull{
			get{
				return m_EmptyAsNull;
			}
			set{
				m_EmptyAsNull=value;
			}
		}
	}
}
