/*
 * Times one interval at a time in milliseconds using Environment.TickCount, held in a single
 * shared static field.
 */
using System;

namespace CommonUtilities
{
  class PerformanceCounter
  {
    private static int counter;
    public static void StartCounter()
    {
      counter = Environment.TickCount;
    }

    public static int StopCounter()
    {
      int spanInMsec = Environment.TickCount - counter;
      counter = 0;
      return spanInMsec;
    }
  }
}
