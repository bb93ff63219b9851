using System;
using System.Threading;

namespace Solletia.Basic.Timers {
    public static class Time {

        #region public static void Pause(int uWaitMilisecond)
        /// <summary>
        /// Čaká zadaný počet milisekúnd, predtým ako vráti riadenie programu
        /// </summary>
        /// <param name="uWaitMilisecond">Počet milsekúnd na čakanie</param>
        public static void Pause(int uWaitMilisecond) {
            // Waits until more than uWaitMilisecond ms of TickCount have passed, checking every 10
            // ms, so it can overrun by about one sleep plus timer resolution. A negative value
            // returns at once.
            int startTicks = Environment.TickCount;
            for (; ; )
            {
                if (IsTimeOut(startTicks, uWaitMilisecond))
                {
                    break;
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
        }

        #endregion
        #region public static int AddTime(int TimeMs , int AddMs)
        /// <summary>
        /// Na práva časov v milisekundách (time in ms) vráti ich súčet v milisekundach
        /// Overflow is taking into account, EX:  AddTime(1999999999 , 1999999999) return 1999999999 + 1999999999 - 4294967296.
        /// </summary>
        /// <param name="TimeMs"> Časovník, ku ktorým sa bude pricitávat </param>
        /// <param name="AddMs"> Pričítaný časovník v MS </param>
        /// <returns></returns>
        public static int AddTime(int TimeMs, int AddMs) {
            try {
                // Shifts the sum into 0..2^32, keeps the low 32 bits and shifts back, so it wraps
                // as Environment.TickCount does. Long arithmetic keeps the intermediate from
                // overflowing.
                return unchecked((int)(((TimeMs + 2147483648L + AddMs) & 4294967295L) - 2147483648L));
            }
            catch (Exception e) {
                return TimeMs;
            }
        }
        #endregion

        #region public static int DiffTime(int Time1, int Time2)
        /// <summary>
        /// Na práva časov v milisekundách (time in ms) vráti ich rozdiel v milisekundach
        /// Overflow is taking into account, EX:  Return DiffTime(2000000000 , 1999999999) = 1.
        /// </summary>
        /// <param name="Time1"> Odčítavaný časovník </param>
        /// <param name="Time2"> Odčítaný časovník  </param>
        /// <returns>
        /// Vracia time milisekundach
        /// </returns>
        public static int DiffTime(int Time1, int Time2) {
            try {
                // A difference beyond ±2^30 ms (about 12.4 days) is taken as a counter wrap, so
                // DiffTime(int.MinValue, int.MaxValue) gives 1. Only intervals within that range
                // are measured as such.
                long vResult = (long)Time1 - Time2;

                /// Overflow is taking into account
                if (vResult > 1073741823) {
                    vResult -= 4294967296;
                }
                else {
                    if (vResult < -1073741824) {
                        vResult = vResult + 4294967295 + 1; /// the same as vResult += 4294967295 + 1
                    }
                }
                return (int)vResult;
            }
            catch (Exception e) {
                return 0;
            }
        }
        #endregion

        #region public static bool IsTimeOut(int startTicks, int miliSeconds)
        /// <summary>
        /// <para> Meranie uplynulého času od zadaného času v ms. </para>
        /// <para> Pretečenie hodnoty Environment.TickCount je zohľadnené. </para>
        /// </summary>
        /// <param name="startTicks">Čas v milisekundách, od ktorého sa meria</param>
        /// <param name="miliSeconds">Interval v milisekundách</param>
        /// <returns>True ak je čas uplynutý</returns>
        public static bool IsTimeOut(int startTicks, int miliSeconds) {
            try {
                unchecked {
                    // Subtracting int.MinValue maps int.MinValue..int.MaxValue onto
                    // 0..uint.MaxValue while keeping the order. A start greater than the end
                    // therefore means TickCount wrapped in between.
                    uint startTemp = (uint)(startTicks - int.MinValue);
                    uint endTemp = (uint)(Environment.TickCount - int.MinValue);
                    uint diff;
                    /// s intervalmi casu
                    if (startTemp <= endTemp) {
                        diff = endTemp - startTemp;
                    }
                    else {
                        diff = (System.UInt32.MaxValue) - (startTemp - endTemp);
                    }
                    // A uint compared with an int is compared as long, so a negative interval
                    // always counts as timed out. Intervals near or above the 2^32 ms wrap period
                    // (about 49.7 days) cannot be told apart.
                    return (diff > miliSeconds);
                }

            }
            catch (Exception e) {
                return true;
            }
        }
        #endregion
    }
}
