using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Vallevan.WinHelper;
using Xunit;

namespace Vallevan.Tests{
	public class DataGridComboBoxColumnTests{
		[Fact]
		public void TheCellShowsTheNameOfTheStoredIdAndStoresTheIdOfTheWrittenName(){
			DataSet myDataSet=ComboHelperTests.CustomerDataSet();
			DataTable myOrders=myDataSet.Tables.Add("Orders");
			myOrders.Columns.Add("CustomerCode",typeof(long));
			myOrders.Rows.Add(7L);
			myOrders.Rows.Add(5L);

			DataGridComboBoxColumn myColumn=new DataGridComboBoxColumn();
			myColumn.MappingName="CustomerCode";
			myColumn.ColumnComboBox.DataSource=ComboHelper.GetComboValues(myDataSet,"Customers","Code","Name",true,"");
			myColumn.ColumnComboBox.ValueMember="Id";
			myColumn.ColumnComboBox.DisplayMember="Name";
			DataGridTableStyle myStyle=new DataGridTableStyle();
			myStyle.MappingName="Orders";
			myStyle.GridColumnStyles.Add(myColumn);
			DataGrid myGrid=new DataGrid();
			myGrid.TableStyles.Add(myStyle);
			myGrid.DataSource=myOrders;
			using (Form myForm=new Form()){
				myForm.Controls.Add(myGrid);
				myForm.Show();

				Assert.Equal("Ann",myGrid[0,0]);
				Assert.Equal(DBNull.Value,myGrid[1,0]);

				myGrid[1,0]="Ann";
				Assert.Equal(7L,myOrders.Rows[1]["CustomerCode"]);
				myGrid[0,0]="Nobody";
				Assert.Equal(DBNull.Value,myOrders.Rows[0]["CustomerCode"]);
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
			Send(myCombo,0x0101);
			Assert.Equal(1,myKeyUps);
			Send(myCombo,0x0100);
			Assert.Equal(1,myKeyDowns);
		}
		/// <summary>
		/// Hands a key message for the A key to the control's protected WndProc.
		/// </summary>
		static void Send(Control control,int msg){
			Message myMessage=Message.Create(control.Handle,msg,(IntPtr)Keys.A,IntPtr.Zero);
			typeof(Control).GetMethod("WndProc",BindingFlags.Instance|BindingFlags.NonPublic)
				.Invoke(control,new object[]{myMessage});
		}
	}
}
