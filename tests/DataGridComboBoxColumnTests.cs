/*
 * Tests DataGridComboBoxColumn and NoKeyUpCombo by building real DataGrids over small order tables
 * and driving them inside a shown Form. ComboGrid and OrderTable build each grid, whose
 * CustomerCode column is a combo over ComboHelperTests' customers. The tests then read and write
 * cells through the grid indexer and check the stored codes. The last test feeds raw key messages
 * through reflection and counts the events raised.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Vallevan.WinHelper;
using Xunit;

namespace Vallevan.Tests{
	public class DataGridComboBoxColumnTests{
		/// <summary>
		/// A grid over the orders whose CustomerCode column is a combo of ComboHelperTests' customers.
		/// </summary>
		static DataGrid ComboGrid(DataTable orders){
			DataGridComboBoxColumn myColumn=new DataGridComboBoxColumn();
			myColumn.MappingName="CustomerCode";
			myColumn.ColumnComboBox.DataSource=ComboHelper.GetComboValues(ComboHelperTests.CustomerDataSet(),"Customers","Code","Name",true,"");
			myColumn.ColumnComboBox.ValueMember="Id";
			myColumn.ColumnComboBox.DisplayMember="Name";
			DataGridTableStyle myStyle=new DataGridTableStyle();
			// The style applies only because this name matches the TableName that OrderTable sets,
			// "Orders".
			myStyle.MappingName="Orders";
			myStyle.GridColumnStyles.Add(myColumn);
			DataGrid myGrid=new DataGrid();
			myGrid.TableStyles.Add(myStyle);
			myGrid.DataSource=orders;
			return myGrid;
		}
		/// <summary>
		/// Builds a one-column Orders table with one row per code, in order, so row i holds
		/// codes[i].
		/// </summary>
		static DataTable OrderTable(params long[] codes){
			DataTable myOrders=new DataTable("Orders");
			myOrders.Columns.Add("CustomerCode",typeof(long));
			foreach (long myCode in codes){
				myOrders.Rows.Add(myCode);
			}
			return myOrders;
		}
		[Fact]
		public void TheCellShowsTheNameOfTheStoredIdAndStoresTheIdOfTheWrittenName(){
			DataTable myOrders=OrderTable(7L,5L);
			DataGrid myGrid=ComboGrid(myOrders);
			// Hosting the grid in a shown form gives it the binding context and handle that the
			// indexer reads and writes through.
			using (Form myForm=new Form()){
				myForm.Controls.Add(myGrid);
				myForm.Show();

				Assert.Equal("Ann",myGrid[0,0]);
				// Code 5 matches no customer id, so the cell shows DBNull.
				Assert.Equal(DBNull.Value,myGrid[1,0]);

				myGrid[1,0]="Ann";
				Assert.Equal(7L,myOrders.Rows[1]["CustomerCode"]);
				myGrid[0,0]="Nobody";
				// A name with no matching customer stores DBNull rather than keeping the earlier
				// code.
				Assert.Equal(DBNull.Value,myOrders.Rows[0]["CustomerCode"]);
			}
		}
		[Fact]
		public void EditingKeepsTheLastRowOfAGridWithMoreRowsThanAtTheLastEdit(){
			DataGrid myFewGrid=ComboGrid(OrderTable(7L));
			DataTable myMany=OrderTable(7L,7L,7L);
			DataGrid myManyGrid=ComboGrid(myMany);
			// Stacks the grids so they don't overlap on the form.
			myManyGrid.Top=myFewGrid.Bottom;
			using (Form myForm=new Form()){
				myForm.Controls.AddRange(new Control[]{myFewGrid,myManyGrid});
				myForm.Show();
				// The many grid is left on its last row, the few grid edited, and the many grid entered again.
				myManyGrid.Focus();
				myManyGrid.CurrentCell=new DataGridCell(2,0);
				myFewGrid.Focus();
				myManyGrid.Focus();
				Assert.Equal(3,myMany.Rows.Count);
				Assert.Equal(7L,myMany.Rows[2]["CustomerCode"]);

				// A row added by code stays when an earlier row is edited.
				myMany.Rows.Add(7L);
				myManyGrid.CurrentCell=new DataGridCell(0,0);
				Assert.Equal(4,myMany.Rows.Count);
				Assert.Equal(7L,myMany.Rows[3]["CustomerCode"]);
			}
		}
		[Fact]
		public void NoKeyUpComboDropsKeyUpMessagesOnly(){
			ComboBox myPlain=new ComboBox();
			NoKeyUpCombo myCombo=new NoKeyUpCombo();
			int myKeyUps=0;
			int myKeyDowns=0;
			myPlain.KeyUp+=delegate{myKeyUps++;};
			myCombo.KeyUp+=delegate{myKeyUps++;};
			myCombo.KeyDown+=delegate{myKeyDowns++;};

			Send(myPlain,0x0101);
			Assert.Equal(1,myKeyUps);
			// The same message raised KeyUp on the plain combo, so a count still at 1 shows
			// NoKeyUpCombo dropped it, while the next message still reaches KeyDown.
			Send(myCombo,0x0101);
			Assert.Equal(1,myKeyUps);
			Send(myCombo,0x0100);
			Assert.Equal(1,myKeyDowns);
		}
		/// <summary>
		/// Hands a key message for the A key to the control's protected WndProc.
		/// </summary>
		static void Send(Control control,int msg){
			// Reading Handle creates the handle if needed, and the key code is passed as the
			// wParam.
			Message myMessage=Message.Create(control.Handle,msg,(IntPtr)Keys.A,IntPtr.Zero);
			typeof(Control).GetMethod("WndProc",BindingFlags.Instance|BindingFlags.NonPublic)
				.Invoke(control,new object[]{myMessage});
		}
	}
}
