/*
 * Holds an empty class with only a parameterless constructor.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ixderia
{
    class DevPdf
    {
        public DevPdf() {}
    }    
}
