/*
 * Tests ComboHelper: GetComboValues turns a lookup table into a DataView with Id and Name columns
 * that keeps the key's type, optionally led by an empty row with Id 0 and the given text, and
 * EmptyValue gives a blank value for each type it knows.
 */
using System;
using System.Data;
using Vallevan.WinHelper;
using Xunit;

namespace Vallevan.Tests{
	public class ComboHelperTests{
		/// <summary>
		/// A lookup table of customers: Code (Int64) and Name, the second name DBNull.
		/// </summary>
		internal static DataSet CustomerDataSet(){
			DataSet myDataSet=new DataSet();
			DataTable myTable=myDataSet.Tables.Add("Customers");
			myTable.Columns.Add("Code",typeof(long));
			myTable.Columns.Add("Name",typeof(string));
			myTable.Rows.Add(7L,"Ann");
			// The DBNull name is expected to come back as an empty string.
			myTable.Rows.Add(9L,DBNull.Value);
			return myDataSet;
		}
		[Fact]
		public void GetComboValuesBuildsAnIdNameViewWithTheEmptyRowFirst(){
			DataView myView=ComboHelper.GetComboValues(CustomerDataSet(),"Customers","Code","Name",true,"(none)");

			// Id keeps the Int64 type of Code, so the expected ids below are long literals.
			Assert.Equal(typeof(long),myView.Table.Columns["Id"].DataType);
			Assert.Equal(3,myView.Count);
			Assert.Equal(0L,myView[0]["Id"]);
			Assert.Equal("(none)",myView[0]["Name"]);
			Assert.Equal(7L,myView[1]["Id"]);
			Assert.Equal("Ann",myView[1]["Name"]);
			Assert.Equal(9L,myView[2]["Id"]);
			Assert.Equal("",myView[2]["Name"]);

			// Without the empty row the first entry is the first customer.
			myView=ComboHelper.GetComboValues(CustomerDataSet(),"Customers","Code","Name",false,"(none)");
			Assert.Equal(2,myView.Count);
			Assert.Equal(7L,myView[0]["Id"]);
		}
		[Fact]
		public void EmptyValueGivesTheBlankOfEachListedTypeAndThrowsForOthers(){
			Assert.Equal(0,ComboHelper.EmptyValue(typeof(double)));
			Assert.Equal("",ComboHelper.EmptyValue(typeof(string)));
			Assert.Equal(DateTime.MinValue,ComboHelper.EmptyValue(typeof(DateTime)));
			Assert.Equal(false,ComboHelper.EmptyValue(typeof(bool)));
			Assert.Empty((byte[])ComboHelper.EmptyValue(typeof(byte[])));
			Assert.Equal(Guid.Empty,ComboHelper.EmptyValue(typeof(Guid)));
			// Assert.Throws matches the exact type, so a plain Exception is expected here, not a
			// subclass.
			Assert.Throws<Exception>(()=>ComboHelper.EmptyValue(typeof(char)));
		}
	}
}
