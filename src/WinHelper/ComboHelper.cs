/*
 * Turns one table of a DataSet into a DataView of Id/Name rows for a combo box. The Id column
 * takes the data type of the source value column and Name holds the description text. With
 * addEmpty, a first row pairs emptyString with the placeholder that EmptyValue gives for that
 * type.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Vallevan.WinHelper{
	/// <summary>
	/// Summary of ComboHelper.
	/// </summary>
	public class ComboHelper{
		public static DataView GetComboValues(DataSet promptds,string rootLevelName,string valueMember,string descriptionItemValue,bool addEmpty,string emptyString){
			DataTable myTable=new DataTable("EnumTable");
			DataColumn myColumn;
			DataRow myDataRow;
			
			// A missing table or column makes this line throw.
			Type myDatatype=promptds.Tables[rootLevelName].Columns[valueMember].DataType;
			myColumn=new DataColumn("Id",myDatatype);
			myTable.Columns.Add(myColumn);

			myColumn=new DataColumn("Name",typeof(string));
			myTable.Columns.Add(myColumn);
			
			if (addEmpty){
				myDataRow=myTable.NewRow();
				myDataRow["Id"]=EmptyValue(myDatatype);
				myDataRow["Name"]=emptyString;
				myTable.Rows.Add(myDataRow);
			}

			foreach(DataRow myRow in promptds.Tables[rootLevelName].Rows){
				myDataRow=myTable.NewRow();
				myDataRow["Id"]=myRow[valueMember];
				// ToString turns a DBNull description into an empty string.
				myDataRow["Name"]=myRow[descriptionItemValue].ToString();
				myTable.Rows.Add(myDataRow);
			}
			return new DataView(myTable);
		}
		/// <summary>
		/// Returns a zero, empty or minimal value for the listed types; any other type, such as
		/// Char or a nullable type, throws.
		/// </summary>
		public static object EmptyValue(Type dataType){

			if(dataType.Equals(typeof(System.Int16))||
			dataType.Equals(typeof(System.Int32))||
			dataType.Equals(typeof(System.Int64))||
			dataType.Equals(typeof(System.Double))||
			dataType.Equals(typeof(System.Decimal))||
			dataType.Equals(typeof(System.Single))){
				return 0;
			}
			else if(dataType.Equals(typeof(System.String))){
				return "";
			}
			else if(dataType.Equals(typeof(System.DateTime))){
				return System.DateTime.MinValue;
			}
			else if(dataType.Equals(typeof(System.Boolean))){
				return false;
			}
			else if(dataType.Equals(typeof(System.Byte[]))){
				return new System.Byte[0];
			}
			else if(dataType.Equals(typeof(System.Guid))){
				return System.Guid.Empty;
			}
			else{
				throw new Exception($"Unrecognized type {dataType}");
			}
		}
	}
}
