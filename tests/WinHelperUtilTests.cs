/*
 * Tests WinHelperUtil.GetControlSize: for a form it takes the largest right and bottom edge of its
 * controls, for a container the edges of that container's own children, for a plain control its
 * own right and bottom, and for a TableLayoutPanel the extent of its cells including margins.
 */
using System.Drawing;
using System.Windows.Forms;
using Vallevan.WinHelper;
using Xunit;

namespace Vallevan.Tests{
	public class WinHelperUtilTests{
		/// <summary>
		/// Sets the bounds before adding the child and returns it typed, so a placed panel can take
		/// children of its own.
		/// </summary>
		static T Place<T>(Control parent,T child,int x,int y,int width,int height) where T:Control{
			child.SetBounds(x,y,width,height);
			parent.Controls.Add(child);
			return child;
		}
		[Fact]
		public void GetControlSizeTakesTheLargestRightAndBottomOfAFormsControls(){
			Form myForm=new Form();
			Place(myForm,new Button(),10,10,50,20);
			// Right edges 60 and 130, bottom edges 30 and 65, so the result is 130 by 65.
			Place(myForm,new Label(),100,5,30,60);
			Assert.Equal(new Size(130,65),WinHelperUtil.GetControlSize(myForm));
		}
		[Fact]
		public void GetControlSizeMeasuresContainersByTheirOwnChildren(){
			Form myForm=new Form();
			Panel myPanel=Place(myForm,new Panel(),20,20,300,300);
			Place(myPanel,new Button(),5,5,40,40);
			// The panel's own 300 by 300 bounds are ignored; only its button counts, ending at
			// 5+40 in both directions.
			Assert.Equal(new Size(45,45),WinHelperUtil.GetControlSize(myForm));

			Button myButton=Place(new Form(),new Button(),7,8,30,20);
			// A control without children measures itself: 7+30 wide and 8+20 high.
			Assert.Equal(new Size(37,28),WinHelperUtil.GetControlSize(myButton));
		}
		[Fact]
		public void GetControlSizeTakesTheWidestColumnOfATableLayoutPanelWithMargins(){
			Form myForm=new Form();
			TableLayoutPanel myLayout=Place(myForm,new TableLayoutPanel(),0,0,400,200);
			myLayout.ColumnCount=2;
			UserControl myUserControl=new UserControl();
			myUserControl.Size=new Size(60,90);
			myLayout.Controls.Add(myUserControl,0,0);
			Label myLabel=new Label();
			myLabel.Size=new Size(30,30);
			myLayout.Controls.Add(myLabel,1,0);
			// Lays out the cells now so their positions are set before measuring.
			myLayout.PerformLayout();

			// Width: the label's column ends at 3+60+3 (the user control and its margins), 3, 30.
			// Height: the user control's Bottom 3+90, its margins 6, the panel's margins 6.
			Assert.Equal(new Size(99,105),WinHelperUtil.GetControlSize(myForm));
		}
	}
}
