using System;

namespace ixderia
{
    // The plain members of Util, which the plug-in and the programs (setup, updater) share:
    // this one file is compiled into each part that calls them.
    partial class Util
    {
        //=============================================================================
        // 기능 : 지정 시간동안 정지
        //=============================================================================
        /// <summary>
        /// 지정한 만틈 딜레이를 취합니다.
        /// </summary>
        /// <param name="MS"></param>
        public static void Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;

            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);

            DateTime AfterWards = ThisMoment.Add(duration);



            // Busy-waits while pumping the message loop, so UI events, including re-entrant ones,
            // run during the delay and one CPU core stays busy.
            while (AfterWards >= ThisMoment)
            {

                System.Windows.Forms.Application.DoEvents();

                ThisMoment = DateTime.Now;

            }

        }
    }
}
