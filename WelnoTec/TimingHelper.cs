using System.Runtime.InteropServices;

namespace WelnoTec {
    public class TimingHelper {
        [DllImport("kernel32.dll")] private static extern ulong GetTickCount64();

        /// <summary>
        /// Returns the current tick in milliseconds, not wall-clock date/time.
        /// </summary>
        /// <returns></returns>
        public static ulong GetTicks()
        {
            // The tick counter counts milliseconds since system start.
            return GetTickCount64();
        }


        /// <summary>
        /// Converts the input seconds and adds it to the current tick value to get a 
        /// usable tick count in the future.
        /// </summary>
        /// <param name="seconds">Seconds we want to add to the current tick to relocate the end</param>
        /// <returns></returns>
        public static ulong GetTicksAndAddSeconds(int seconds)
        {
            // The multiplication is int arithmetic, so seconds above about 2,147,483 overflow
            // before the call; for example 5 seconds becomes 5000 milliseconds.
            return GetTicksAndAddMiliseconds(seconds * 1000);
        }

        /// <summary>
        /// Takes the input milliseconds and adds it to the current tick value to get a 
        /// usable tick count in the future. 
        /// </summary>
        /// <param name="milliseconds">Milliseconds we want to add to the current tick to relocate the end</param>
        /// <returns></returns>
        public static ulong GetTicksAndAddMiliseconds(int milliseconds)
        {
            ulong ticks = 0;

            ticks = GetTickCount64();
            // A negative input is cast to a very large ulong, so the addition wraps around and
            // moves the deadline back; for example -1000 gives the current tick minus 1000.
            ticks += (ulong)milliseconds;
            if (ticks < 1) ticks = 0;

            return ticks;
        }
    }
}
