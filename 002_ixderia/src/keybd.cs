/*
 * Cancels the running AutoCAD input by giving keyboard focus to the drawing view and then sending
 * an Esc keystroke through Windows Forms; focus must come first so the key reaches the drawing.
 */
using Autodesk.AutoCAD.Runtime;
using System.Runtime.InteropServices;

namespace ixderia
{
    class keybd
    {
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, int dwExtraInfo);

        [DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
        private static extern uint MapVirtualKey(int wCode, int wMapType);

        /// <summary>
        /// 닫기
        /// </summary>
        public static void EscPress()
        {
            Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

            System.Windows.Forms.SendKeys.Send("{ESC}");
        }
    }
} 
