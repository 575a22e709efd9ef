/*
 * Estimates the area a control's contents occupy from the largest Right and Bottom edges found
 * among its descendants. GetControlSize walks the children, recursing into nested containers and
 * handing each TableLayoutPanel to GetLayoutSize. GetLayoutSize sizes each cell child, calling
 * back into GetControlSize, and keeps the largest width and height per column. It then returns the
 * maximum over all columns plus the panel's vertical margin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Vallevan.WinHelper
{
    public class WinHelperUtil
    {
        /// <summary>
        ///  Get the size occupied by a form at design time
        /// </summary>
        /// <param name="ctrl">Form to check the size occupied.</param>
        /// <returns>The size occupied by the form.</returns>
        public static Size GetControlSize(Control ctrl)
        {
            Size sz = new Size(0, 0);
            int w = 0;
            int h = 0;

            // An empty UltraGroupBox gets a 20x10 floor, so the fallback to its own edges below is
            // skipped.
            if (ctrl.GetType().Name=="UltraGroupBox" && ctrl.Controls.Count==0)
            {
                w = 20;
                h = 10;
            }

            foreach (Control child in ctrl.Controls)
            {
                if (child is TableLayoutPanel)
                {
                    TableLayoutPanel tlp = child as TableLayoutPanel;
                    sz = GetLayoutSize(tlp);
                }
                else if (child.Controls.Count > 0)
                {
                    sz = GetControlSize(child);
                }
                else
                {
                    sz.Width = child.Right;
                    sz.Height = child.Bottom;
                }
                // Running maxima, e.g. children reaching (100,30) and (60,80) give w=100, h=80.
                w = sz.Width > w ? sz.Width : w;
                h = sz.Height > h ? sz.Height : h;
            }

            // Zero means no child extent was found, so the control's own Right and Bottom are used
            // instead.
            h = h == 0 ? ctrl.Bottom : h;
            w = w == 0 ? ctrl.Right : w;
            return new Size(w, h);
        }

        private static Size GetLayoutSize(TableLayoutPanel tlp)
        {
            Size sz = new Size();
            int col = -1;
            // Map of object columns and their size (width and height).
            // <Column, Size>
            Dictionary<int, Size> dicColSize = new Dictionary<int, Size>();
            foreach (Control lytChild in tlp.Controls)
            {
                // If the control is a user control then the width and height are taken from the property.
                if (typeof (UserControl).IsAssignableFrom(lytChild.GetType()))
                {
                    sz.Width = lytChild.Right;
                    sz.Height = lytChild.Bottom + lytChild.Margin.Vertical;
                }
                else
                {
                    sz = GetControlSize(lytChild);
                    sz.Height = sz.Height + lytChild.Margin.Vertical;
                    // A child that has children of its own is measured by its Right and Bottom,
                    // which replace the recursive size and drop the margin added above.
                    if (lytChild.Controls.Count != 0)
                    {
                        sz.Width = lytChild.Right;
                        sz.Height = lytChild.Bottom;
                    }
                }

                col = tlp.GetColumn(lytChild);
                if (dicColSize.ContainsKey(col))
                {
                    // Children in the same column merge by per-axis maximum, e.g. (50,20) and
                    // (40,35) become (50,35).
                    Size szTemp = dicColSize[col];
                    sz.Width = Math.Max(szTemp.Width, sz.Width);
                    sz.Height = Math.Max(szTemp.Height, sz.Height);
                    dicColSize[col] = sz;
                }
                else
                {
                    dicColSize.Add(col, sz);
                }
            }

            // Right and Bottom already include each child's position in the panel, so maxima give
            // the extent.
            int wMax = 0;
            int hMax = 0;
            foreach (Size sizTemp in dicColSize.Values) 
            {
                wMax = Math.Max(wMax, sizTemp.Width);
                hMax = Math.Max(hMax, sizTemp.Height);
            }

            // The panel's vertical margin is added once; width gets no margin.
            hMax += tlp.Margin.Vertical;
            return new Size(wMax, hMax);
        }
    }
}
