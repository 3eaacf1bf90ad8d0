using System;
using System.IO;
using System.Net;

using BravoNor;
using ZTUtilities.Logging;

namespace ZTUtilities.Utility
{
    class FileDownloader
    {
        public static bool DownloadFile(String urlSource, String destFile)
        {
            Stream remoteFile = null;            
            try
            {                
                // Creates URI request
                WebRequest request = WebRequest.Create(urlSource);
                // Configures proxy from Config
                request.Proxy = WebProxyManager.GetProxy();
                // The timeout is in milliseconds, as WebRequest.Timeout expects.
                request.Timeout = Configuration.GetValueAsInt(SectionDef.System, ParamDef.SoapHttpTimeout);
                // Tries obtaining the WebResponse data
                IAsyncResult iRes = request.BeginGetResponse(null, null);
                int started = Environment.TickCount;
                // Busy-waits while pumping UI messages so the window keeps responding during the
                // request. Timeout does not hold for BeginGetResponse, so the request is aborted
                // here once it has passed, and EndGetResponse throws.
                while (!iRes.IsCompleted)
                {
                    if (Environment.TickCount - started > request.Timeout)
                    {
                        request.Abort();
                        break;
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
                WebResponse remote = request.EndGetResponse(iRes);
                // If file size is within the limit
                if (remote.ContentLength <= Configuration.GetValueAsInt(SectionDef.System, ParamDef.MaxDownloadFileSize))
                {                    
                    remoteFile = remote.GetResponseStream();
                    // Create truncates an existing file, so a shorter download leaves no old
                    // trailing bytes in place.
                    using (Stream localFile = File.Create(destFile))
                    {
                        // Saves file
                        CopyStream(remoteFile, localFile);
                    }
                    return true;
                }
                else
                {
                    throw new Exception("File exceeds the MaxDownloadFileSize limit.");
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageClassException(ex, "Error downloading from " + urlSource + ": " + ex.Message);
                return false;
            }
            finally
            {
                if (remoteFile != null)
                {
                    remoteFile.Flush();
                    remoteFile.Close();
                    remoteFile.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies in 8192-byte chunks until Read returns 0, then closes both streams.
        /// </summary>
        private static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[8192];
            int len;

            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            input.Flush();
            input.Close();
            input.Dispose();

            output.Flush();
            output.Close();
            output.Dispose();
        }
    }
}
