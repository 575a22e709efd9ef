/*
 * Tests DBDateTimePicker's DBValue: a date ticks the check box and reads back unchanged, DBNull
 * unticks it, EmptyAsNull makes an empty date read as DateTime.MinValue and treats MinValue and
 * dates outside MinDate to MaxDate as empty, and without a check box an out-of-range date becomes
 * the current time.
 */
using System;
using Vallevan.Win;
using Xunit;

// Windows Forms under Mono shares one display connection: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

namespace Vallevan.Tests{
	public class DBDateTimePickerTests{
		[Fact]
		public void DBValueCarriesADateOrAnEmptyDateThroughTheCheckBox(){
			// Has a time part, so the round trip checks that the time is kept too.
			DateTime myDate=new DateTime(2024,3,5,10,30,0);
			DBDateTimePicker myPicker=new DBDateTimePicker();
			myPicker.ShowCheckBox=true;

			myPicker.DBValue=myDate;
			Assert.True(myPicker.Checked);
			Assert.Equal(myDate,myPicker.DBValue);

			myPicker.DBValue=DBNull.Value;
			Assert.False(myPicker.Checked);
			Assert.Equal(DBNull.Value,myPicker.DBValue);
			myPicker.EmptyAsNull=true;
			// Only the reading changes: the same unticked state now reads as MinValue instead of
			// DBNull.
			Assert.Equal(DateTime.MinValue,myPicker.DBValue);
		}
		[Fact]
		public void EmptyAsNullUnticksMinValueAndDatesOutOfRange(){
			DBDateTimePicker myPicker=new DBDateTimePicker();
			myPicker.ShowCheckBox=true;
			myPicker.EmptyAsNull=true;
			myPicker.MinDate=new DateTime(2000,1,1);
			myPicker.MaxDate=new DateTime(2030,1,1);

			myPicker.DBValue=DateTime.MinValue;
			Assert.False(myPicker.Checked);
			myPicker.DBValue=new DateTime(2010,1,1);
			Assert.True(myPicker.Checked);
			// Before MinDate, so it is treated as empty rather than clamped.
			myPicker.DBValue=new DateTime(1990,1,1);
			Assert.False(myPicker.Checked);
			myPicker.DBValue=new DateTime(2040,1,1);
			Assert.False(myPicker.Checked);
			Assert.Equal(DateTime.MinValue,myPicker.DBValue);
		}
		[Fact]
		public void WithoutCheckBoxAnOutOfRangeDateShowsTheCurrentTime(){
			DBDateTimePicker myPicker=new DBDateTimePicker();
			myPicker.MinDate=new DateTime(2000,1,1);
			myPicker.DBValue=new DateTime(1990,1,1);
			// A one-minute window before now allows for the time the test takes to run.
			Assert.InRange((DateTime)myPicker.DBValue,DateTime.Now.AddMinutes(-1),DateTime.Now);
		}
	}
}
