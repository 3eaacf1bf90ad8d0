/*
 * Writes a byte array to a file in one call and returns true when the write completes; any
 * exception reaches the caller after the finally block closes the stream.
 */
using System;
using System.IO;

namespace CommonUtilities
{
    internal static class FileUtility
    {
        public static bool CreateFileFromByteArray(string destination, byte[] buffer)
        {
            FileStream outputFile = null;
            try
            {
                // FileMode.Create replaces the contents of an existing file instead of appending
                // to it.
                outputFile = new FileStream(destination, FileMode.Create);
                outputFile.Write(buffer, 0, buffer.Length);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (outputFile != null)
                {
                    outputFile.Close();
                    outputFile.Dispose();
                }
            }
        }
    }
}
