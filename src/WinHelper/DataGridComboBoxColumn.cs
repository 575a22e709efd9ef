using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.WinHelper{
	/// <summary>
	/// Summary of NoKeyUpCombo.
	/// </summary>
	public class NoKeyUpCombo:ComboBox{
		private const int WM_KEYUP=0x0101;
		/// <summary>
		/// Key-up messages never reach the base combo; all other messages pass through.
		/// </summary>
		protected override void WndProc(ref Message m){
			if (m.Msg==WM_KEYUP){
				return;
			}
			base.WndProc(ref m);
		}
	}
	/// <summary>
	/// Summary of DataGridComboBoxColumn.
	/// </summary>
	public class DataGridComboBoxColumn:DataGridTextBoxColumn{
		/// <summary>
		/// Callers must set DataSource to a DataView, plus ValueMember and DisplayMember; the value
		/// lookups cast DataSource to DataView.
		/// </summary>
		public NoKeyUpCombo ColumnComboBox;
		private CurrencyManager _source;
		private int _rowNum;
		private bool _isEditing;
		/// <summary>
		/// Static, so it is shared by every column, and each constructor resets it to -1. It counts
		/// the rows of _rowCountSource and starts afresh on another source.
		/// </summary>
		public static int myRowCount;
		private static CurrencyManager _rowCountSource;
		public DataSet ds;
		public DataGridComboBoxColumn() : base(){
			_source=null;
			_isEditing=false;
			myRowCount=-1;
			ColumnComboBox=new NoKeyUpCombo();
			ColumnComboBox.DropDownStyle=ComboBoxStyle.DropDownList;
			ColumnComboBox.Leave+= new EventHandler(LeaveComboBox);
			ColumnComboBox.Enter+=new EventHandler(ComboMadeCurrent);
			ColumnComboBox.Validated+=new EventHandler(ComboValidated);
		}
		private void HandleScroll(Object sender, EventArgs e){
			if(ColumnComboBox.Visible){
				ColumnComboBox.Hide();
			}
		}
		private void ComboMadeCurrent(object sender, EventArgs e){
			if (ColumnComboBox.Enabled){
				_isEditing=true;
			}
		}
		private void ComboValidated(object sender,EventArgs e){
			base.ColumnStartedEditing(this.TextBox);			
		}
		private void LeaveComboBox(object sender,EventArgs e){			
			if (_isEditing){
				this.SetColumnValueAtRow(_source,_rowNum,ColumnComboBox.Text);
				_isEditing=false;
				this.Invalidate();
			}
			ColumnComboBox.Hide();
			TextBox.Hide();
			this.DataGridTableStyle.DataGrid.Scroll-=new EventHandler(HandleScroll);
		}
		protected override void Edit(System.Windows.Forms.CurrencyManager source,int rowNum,System.Drawing.Rectangle bounds,bool readOnly,string instantText,bool cellIsVisible){
			if (myRowCount==-1 || _rowCountSource!=source){
				myRowCount=source.Count;
				_rowCountSource=source;
			}
			// When the row count has grown since the last edit and the last row is the one edited, it
			// is removed and a new one added.
			if (myRowCount<source.Count && rowNum==source.Count-1){			
				source.RemoveAt(source.Count-1);
				source.AddNew();
			}
			myRowCount=source.Count;
			
			// base.Edit places the TextBox first; the combo copies its parent, location and width.
			base.Edit(source,rowNum,bounds,readOnly,instantText,cellIsVisible);
			
			_rowNum=rowNum;
			_source=source;
			
			ColumnComboBox.Parent=TextBox.Parent;	
			ColumnComboBox.Location=TextBox.Location;
	        ColumnComboBox.Size=new System.Drawing.Size(TextBox.Size.Width,ColumnComboBox.Size.Height);
			// FindStringExact returns -1 on no match, which clears the selection.
			ColumnComboBox.SelectedIndex=ColumnComboBox.FindStringExact(TextBox.Text);
			ColumnComboBox.Text=TextBox.Text;
			
			// The combo is enabled only when the grid, the table style and the column are all
			// writable.
			if (this.DataGridTableStyle.DataGrid.ReadOnly){
				ColumnComboBox.Enabled=false;
			}else if(this.DataGridTableStyle.ReadOnly){
				ColumnComboBox.Enabled=false;
			}else{
				ColumnComboBox.Enabled=!(this.ReadOnly);
			}
			
		
			if (ColumnComboBox.Enabled){
				TextBox.Visible=false;
				ColumnComboBox.Visible=true;
				ColumnComboBox.BringToFront();
				ColumnComboBox.Focus();
			}
			// Removed and added again on every edit, so that it is never added twice, and removed in
			// LeaveComboBox. Scrolling hides the combo, which does not move with the cell.
			this.DataGridTableStyle.DataGrid.Scroll-=new EventHandler(HandleScroll);
			this.DataGridTableStyle.DataGrid.Scroll+=new EventHandler(HandleScroll);
		}
		protected override bool Commit(System.Windows.Forms.CurrencyManager dataSource,int rowNum){
			if (_isEditing){
				_isEditing=false;
				SetColumnValueAtRow(dataSource,rowNum,ColumnComboBox.Text);			
			}
			ColumnComboBox.Hide();
			TextBox.Hide();
			return true;
		}
		protected override void ConcedeFocus(){
			System.Console.WriteLine("ConcedeFocus");
			base.ConcedeFocus();
			ColumnComboBox.Hide();
		}
		/// <summary>
		/// Turns the stored value into its display text, or DBNull if it is not in the list. Equals
		/// needs matching types: a boxed Int64 5 never equals an Int32 5.
		/// </summary>
		protected override object GetColumnValueAtRow(System.Windows.Forms.CurrencyManager source,int rowNum){
			object myValueFromField = base.GetColumnValueAtRow(source,rowNum);
			// Data View Of combo box
			DataView myComboView=(DataView)ColumnComboBox.DataSource;
			int myComboRowCount=myComboView.Count;
			
			int intCtr = 0;
            for (intCtr = 0; intCtr<myComboRowCount; intCtr++){
				if (myValueFromField.Equals(myComboView[intCtr][ColumnComboBox.ValueMember])){
					 break;
				}
			}
			if (intCtr<=myComboRowCount-1){
				return myComboView[intCtr][ColumnComboBox.DisplayMember];
			}else{
				return DBNull.Value;
			}
		}
		/// <summary>
		/// Turns display text back into its value; the first match wins, and unknown text stores
		/// DBNull.
		/// </summary>
		protected override void SetColumnValueAtRow(System.Windows.Forms.CurrencyManager source,int rowNum,object value){
			object myValue=value;
			DataView myComboView=(DataView)ColumnComboBox.DataSource;
			int myComboRowCount=myComboView.Count;
			
			int intCtr = 0;
            for (intCtr = 0; intCtr<myComboRowCount; intCtr++){
				if (myValue.Equals(myComboView[intCtr][ColumnComboBox.DisplayMember].ToString())){
					 break;
				}
			}
			if (intCtr<=myComboRowCount-1){
				myValue=myComboView[intCtr][ColumnComboBox.ValueMember];
			}else{
				myValue=DBNull.Value;
			}
			base.SetColumnValueAtRow(source,rowNum,myValue);			 
			
		}
	}
}
