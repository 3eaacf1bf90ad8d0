/*
 * Sends a text command to a serial port through a native library call and returns the reply text.
 * The short overload uses a 500 ms timeout and a 256-character reply limit, and reduces the
 * three-way result to success or failure.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace CommonUtilities.BSP
{
  class BspSerialPorts
  {
    const uint DEFAULT_SERIAL_TIMEOUT_MSEC = 500;
    const int DEFAULT_SERIAL_MAX_RSP_SIZE = 256;
    public enum SERIAL_RESULT
    {
      OK = 0,
      TIMEOUT,
      ERROR
    };
    [DllImport("Readers.dll", EntryPoint = "SendSerialCommand")]
    extern static int SendSerialCommand(uint comPort, string ptrCmdBuff, uint cmdLen, StringBuilder ptrRespBuff, uint respLen, uint timeout);
    public static SERIAL_RESULT SerialCommand(uint port, string cmd, out string rsp, uint timeout_msec, int max_rsp_size)
    {
      rsp = string.Empty;
      StringBuilder strb = new StringBuilder(max_rsp_size + 3);
      // Both lengths are byte counts at two bytes per UTF-16 character. A 256-character limit asks
      // for a capacity of at least 259, and the reply size passed is twice the actual capacity.
      int res = SendSerialCommand(port, cmd, (uint)(cmd.Length * 2), strb, (uint)(strb.Capacity * 2), timeout_msec);
      // A native return of -8 is reported as TIMEOUT and any other negative value as ERROR; in
      // both cases rsp stays empty.
      if (res == -8)
      {
        return SERIAL_RESULT.TIMEOUT;
      }
      if (res < 0)
      {
        return SERIAL_RESULT.ERROR;
      }

      rsp = strb.ToString();
      return SERIAL_RESULT.OK;
    }

    public static bool SerialCommand(uint port, string cmd, out string rsp)
    {
      return SerialCommand(port, cmd, out rsp, DEFAULT_SERIAL_TIMEOUT_MSEC, DEFAULT_SERIAL_MAX_RSP_SIZE) == SERIAL_RESULT.OK;
    }
  }
}
