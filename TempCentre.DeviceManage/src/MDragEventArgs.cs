/*
 * Event argument that carries two System.Drawing points, S and E.
 */
using System.Drawing;

namespace TempCentre.DeviceManage
{
    public class MDragEventArgs:System.EventArgs
    {
       public Point S { get; set; }
       public Point E { get; set; }
    }
}
