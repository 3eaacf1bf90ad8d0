using System.Collections.Generic;
using ZTTransactions.Classes;
using ZTTransactions.HRPortal.WBSHandlingWrapper;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Messages
{
    /// <summary>
    /// Static relay between the messages layer and the upper level that owns table downloads and
    /// transaction sending. Each On* method returns UnexpectedError (or an UnexpectedError response
    /// with count 0) when nobody has subscribed, so callers never invoke a null delegate.
    /// </summary>
    internal class MessagesEventNotifiers
    {
        public delegate void TableDownloadedNotifyResponse(StatusValues status, string table);
        /// <summary>
        /// Evento lanzado cuando se termina de actualizar una tabla cuyo proceso se inició en un WBS. Este evento lo usa la librería de mensajes
        /// para avisar a una pantalla de que se debe actualizar una cierta parte de sus datos en memoria, por ejemplo.
        /// </summary>
        public static event TableDownloadedNotifyResponse OnTableDownloadedNotifyResponse;

        public delegate StatusValues GTLDownloadTable(string table);
        public static event GTLDownloadTable GTLDownloadTableNotify;
        public static StatusValues OnGTLDownloadNotify(string table)
        {
            if (GTLDownloadTableNotify == null)
                return StatusValues.UnexpectedError;
            // With several subscribers, every handler runs and only the last one's status is
            // returned.
            return GTLDownloadTableNotify(table);
        }

        public delegate ZTWBSResponse<int> GTLTransactionSendEvent();
        public static event GTLTransactionSendEvent SendBufferedGTLTransactions;
        public static ZTWBSResponse<int> OnSendGTLTransactions()
        {
            if (SendBufferedGTLTransactions == null)
                return new ZTWBSResponse<int>(StatusValues.UnexpectedError, 0, string.Empty);
            return SendBufferedGTLTransactions();
        }

        public delegate StatusValues GTLTransactionCleanEvent();
        public static event GTLTransactionCleanEvent CleanBufferedTransactions;
        public static StatusValues OnCleanGTLTransactions()
        {
            if (CleanBufferedTransactions == null)
                return StatusValues.UnexpectedError;
            return CleanBufferedTransactions();
        }

        public delegate StatusValues HM3DownloadTable(string table);
        public static event HM3DownloadTable HM3DownloadTableNotify;
        /// <summary>
        /// Este método se encarga de lanzar un evento para otro hilo para que descargue una cierta tabla de una BD remota. La lógica de la
        /// descarga de la tabla está en el nivel superior. Además, el nivel superior que recibe el evento, debe indicar qué tablas indicar
        /// en la barra de descarga masiva (ModalDownloader).
        /// </summary>
        public static StatusValues OnHM3DownloadNotify(string table)
        {
            // The status is kept rather than returned at once, because the downloaded-table
            // response must be raised in both branches.
            StatusValues status;
            if (HM3DownloadTableNotify == null)
                status = StatusValues.UnexpectedError;
            else
                status = HM3DownloadTableNotify(table);

            // This fires even when no download handler exists, carrying UnexpectedError, so a
            // screen learns that its table was not refreshed.
            if (OnTableDownloadedNotifyResponse != null)
                OnTableDownloadedNotifyResponse(status, table);

            return status;
        }

        public delegate ZTWBSResponse<int> HM3TransactionSendEvent();
        public static event HM3TransactionSendEvent SendBufferedHM3Transactions;
        public static ZTWBSResponse<int> OnSendHM3Transactions()
        {
            if (SendBufferedHM3Transactions == null)
                return new ZTWBSResponse<int>(StatusValues.UnexpectedError, 0, string.Empty);
            return SendBufferedHM3Transactions();
        }

        public delegate StatusValues PendingNotifyListDownload(List<PendingNotification> notifies);
        public static event PendingNotifyListDownload NotifyChanged;
        public static StatusValues DownloadNotify()
        {
            // The handler is checked before the web call, so no request is made when nobody could
            // receive the list.
            if (NotifyChanged == null)
                return StatusValues.UnexpectedError;

            WBSPendingNotifyList wbsAccess = new WBSPendingNotifyList();
            ZTWBSResponse<List<PendingNotification>> result = wbsAccess.RunPendingNotifyList();

            // Any positive status is an error and is returned unchanged; in that case
            // NotifyChanged is not raised.
            if (result.Status > 0)
                return result.Status;

            return NotifyChanged(result.DataContent);
        }
    }
}
