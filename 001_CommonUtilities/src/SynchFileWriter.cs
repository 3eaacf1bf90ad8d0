/*
 * Writes a string to a file in one call. The text is encoded to bytes first, then written and
 * flushed through a FileStream that either replaces the file or appends to it. The shorter
 * overloads default to UTF-8 and to replacing.
 */
using System;
using System.IO;
using System.Text;
using CommonUtilities.ConstantValues;


namespace CommonUtilities
{
    internal class SynchFileWriter
    {
        public static void WriteFile(string dataToWrite, string fileDest)
        {
            WriteFile(dataToWrite, fileDest, Encoding.UTF8);
        }

        public static void WriteFile(string dataToWrite, string fileDest, Encoding encoding)
        {
            WriteFile(dataToWrite, fileDest, encoding, false);
        }

        public static void WriteFile(string dataToWrite, string fileDest, Encoding encoding, Boolean append)
        {
            try
            {
                byte[] dataByteArray = encoding.GetBytes(dataToWrite);
                FileMode fileMode;
                if (append == true)
                {
                    fileMode = FileMode.Append;
                }
                else
                {
                    // Create makes a new file or truncates an existing one; Append creates the
                    // file if it is missing and writes at its end.
                    fileMode = FileMode.Create;
                }

                // FileShare.Write lets other handles open the same file for writing while this
                // stream is open.
                using (FileStream fileStream = new FileStream(fileDest, fileMode, FileAccess.Write, FileShare.Write))
                {
                    fileStream.Write(dataByteArray, 0, dataByteArray.Length);
                    fileStream.Flush();
                }
            }
            catch (Exception exc)
            {
                // Any exception from encoding, opening or writing is passed on to the caller.
                throw exc;
            }
        }

    }
}
