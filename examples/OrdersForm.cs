/*
 * Builds an in-memory DataSet of customers and orders, binds the orders to a grid whose customer
 * column shows names through a combo, and keeps a date picker in step with the current order's
 * shipped date. The CurrencyManager for "Orders" is the shared cursor: moving it calls ShowShipped
 * to refresh the picker, and picker edits write back into the current row unless myShowing says
 * the form is itself loading the picker. The row button raises RowClicked with the cursor position
 * and row, and a handler added in the constructor shows them in a message box.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Vallevan.Win;
using Vallevan.WinHelper;

namespace Vallevan.Example{
	/// <summary>
	/// Example of the library: orders in a DataGrid whose customer column is a combo of customer names,
	/// the current order's shipped date in a DBDateTimePicker, and a row button.
	/// </summary>
	public class OrdersForm:Form{
		DataSet myDataSet=new DataSet();
		DataGrid myGrid=new DataGrid();
		DBDateTimePicker myPicker=new DBDateTimePicker();
		DkButtonColumn myButton=new DkButtonColumn();
		CurrencyManager myOrders;
		/// <summary>
		/// True only while ShowShipped loads the picker, so the picker's change events do not write
		/// that same value back into the row.
		/// </summary>
		bool myShowing;
		/// <summary>
		/// Raised by the row button for the grid's current row.
		/// </summary>
		public event EventHandlerRowClicked RowClicked;

		public OrdersForm(){
			Text="Orders";
			DataTable myCustomers=myDataSet.Tables.Add("Customers");
			myCustomers.Columns.Add("Code",typeof(int));
			myCustomers.Columns.Add("Name",typeof(string));
			myCustomers.Rows.Add(1,"Ann Lee");
			myCustomers.Rows.Add(2,"Bo Chen");
			// A customer with no name; GetComboValues lists it with an empty name, as its tests
			// show.
			myCustomers.Rows.Add(3,DBNull.Value);
			DataTable myOrderTable=myDataSet.Tables.Add("Orders");
			myOrderTable.Columns.Add("CustomerCode",typeof(int));
			myOrderTable.Columns.Add("Shipped",typeof(DateTime));
			myOrderTable.Columns.Add("Note",typeof(string));
			myOrderTable.Rows.Add(1,new DateTime(2026,12,1),"Paper");
			// An order with no shipped date, which shows as an unticked picker.
			myOrderTable.Rows.Add(2,DBNull.Value,"Ink");
			myOrderTable.Rows.Add(1,new DateTime(2026,11,20),"Pens");

			DataGridComboBoxColumn myCustomerColumn=new DataGridComboBoxColumn();
			myCustomerColumn.MappingName="CustomerCode";
			myCustomerColumn.HeaderText="Customer";
			myCustomerColumn.Width=WinHelperConstant.MaximumGridWidth;
			// The view always has columns Id and Name whatever the source columns are called,
			// which is why ValueMember is "Id"; passing true puts a row with Id 0 and the empty
			// text first.
			myCustomerColumn.ColumnComboBox.DataSource=ComboHelper.GetComboValues(myDataSet,"Customers","Code","Name",true,"");
			myCustomerColumn.ColumnComboBox.ValueMember="Id";
			myCustomerColumn.ColumnComboBox.DisplayMember="Name";
			DataGridTextBoxColumn myNoteColumn=new DataGridTextBoxColumn();
			myNoteColumn.MappingName="Note";
			myNoteColumn.HeaderText="Note";
			myNoteColumn.Width=WinHelperConstant.CharacterGridLength*10;
			DataGridTableStyle myStyle=new DataGridTableStyle();
			// Must match the member given to SetDataBinding, or the grid does not apply this style
			// and its column settings.
			myStyle.MappingName="Orders";
			myStyle.GridColumnStyles.Add(myCustomerColumn);
			myStyle.GridColumnStyles.Add(myNoteColumn);
			myGrid.TableStyles.Add(myStyle);
			myGrid.SetDataBinding(myDataSet,"Orders");

			int mySeparation=WinHelperConstant.VerticalSeparation;
			myGrid.SetBounds(mySeparation,mySeparation,WinHelperConstant.MaximumGridWidth*3,WinHelperConstant.ControlHeight*6);
			myPicker.ShowCheckBox=true;
			myPicker.SetBounds(mySeparation,myGrid.Bottom+mySeparation,WinHelperConstant.CharacterLength*28,WinHelperConstant.ControlHeight);
			myButton.PromptName="Order";
			myButton.Text="Row";
			myButton.SetBounds(myPicker.Right+mySeparation,myPicker.Top,WinHelperConstant.ButtonsLength,WinHelperConstant.ControlHeight);
			Controls.AddRange(new Control[]{myGrid,myPicker,myButton});
			// The largest right and bottom edge of the controls, plus one separation, so the right
			// and bottom margins match the left and top ones.
			ClientSize=WinHelperUtil.GetControlSize(this)+new Size(mySeparation,mySeparation);

			// Keyed by the same data source and member as the grid's binding, so this cursor moves
			// with the grid's current row.
			myOrders=(CurrencyManager)BindingContext[myDataSet,"Orders"];
			myOrders.PositionChanged+=delegate{ShowShipped();};
			EventHandler myWriteShipped=delegate{
				if (!myShowing){
					// With the check box unticked the picker gives DBNull, so clearing the tick
					// empties the shipped date.
					CurrentOrder()["Shipped"]=myPicker.DBValue;
				}
			};
			// Mono's picker raises no ValueChanged when its check box is ticked, so leaving it writes too.
			myPicker.ValueChanged+=myWriteShipped;
			myPicker.Validated+=myWriteShipped;
			myButton.Click+=delegate{
				if (RowClicked!=null){
					// Passes the cursor position and the underlying DataRow, so handlers can read
					// any column.
					RowClicked(myButton,new EventArgsDkButton(myOrders.Position,CurrentOrder()));
				}
			};
			RowClicked+=delegate(object sender,EventArgsDkButton e){
				// The cast holds because the button click passes myButton as sender.
				MessageBox.Show(((DkButtonColumn)sender).PromptName+" row "+e.row+": customer code "+e.drow["CustomerCode"]+", shipped "+e.drow["Shipped"]);
			};
			// Shows the first order at start-up, since no PositionChanged has been raised yet.
			ShowShipped();
		}
		DataRow CurrentOrder(){
			// Rows reached through a DataTable binding are DataRowViews; Row gives the DataRow
			// they wrap.
			return ((DataRowView)myOrders.Current).Row;
		}
		/// <summary>
		/// Puts the current order's shipped date into the picker; an empty date shows unticked.
		/// </summary>
		void ShowShipped(){
			myShowing=true;
			// Setting DBValue can raise ValueChanged, which myShowing turns into a no-op.
			myPicker.DBValue=CurrentOrder()["Shipped"];
			myShowing=false;
		}
		[STAThread]
		static void Main(){
			Application.Run(new OrdersForm());
		}
	}
}
