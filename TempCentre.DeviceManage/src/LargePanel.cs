/*
 * A Panel whose DisplayRectangle can be set from outside and otherwise only follows the base
 * rectangle when the base one is taller. Controls added through AddContrl are laid out and
 * scrolled against that rectangle.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TempCentre.DeviceManage
{
    public class LargePanel:Panel
    {
        public LargePanel()
        {
            displayRectangle = base.DisplayRectangle;
        }
        public void AddContrl(Control c)
        {
            this.Controls.Add(c);
        }
        /// <summary>
        /// default  DisplayRectangel
        /// </summary>
        public Rectangle displayRectangle
        {
            get;
            set;
        }
        public override Rectangle DisplayRectangle
        {
            get
            {
                // The stored rectangle is replaced only when the base rectangle is taller, so a
                // larger value set through DisplayRectangleSet persists until the base height
                // exceeds it.
                if (base.DisplayRectangle.Height > displayRectangle.Height) displayRectangle = base.DisplayRectangle;
                return displayRectangle;
            }
        }
        public Rectangle DisplayRectangleSet
        {
            set
            {
                displayRectangle = value;
            }
        }
    }
}
