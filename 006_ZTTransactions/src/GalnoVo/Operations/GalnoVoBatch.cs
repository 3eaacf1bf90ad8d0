/*
 * Sends stored unsent transactions to GalnoVo, one HTTP GET each, using the request and status
 * members of its base class. The loop runs only while the status is Responding or Recovering. A
 * failed request sets NotResponding, which ends the loop and leaves the rest queued in the
 * database. A transaction is marked sent only when the reply contains "ack=1", and any other reply
 * leaves it for a later run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZTTransactions.ClassDbWrappers;
using ZTTransactions.Classes;
using BravoNor;
using CommonUtilities;
using CommonUtilities.BSP;
using ZTUtilities;

namespace ZTTransactions.GalnoVo.Operations
{
    class GalnoVoBatch : GalnoVoHttpGet
    {
        const String RESPONSE_OK = "ack=1";

        /// <summary>
        /// Invia le transazioni a GalnoVo con strategia Batch in un blocco sincrono
        /// </summary>
        internal void DoBatchBlock()
        {
            try
            {
                IEnumerable<Transaction> batchTrans = TransactionDbWrapper.GetAllTransactionsToSend();
                if (KeepAliveParser.ConsidleStatus && KeepAliveParser.LastTransactionId > 0)
                {
                    // When ConsidleStatus is set and LastTransactionId is positive, only ids up to
                    // that value are sent. For example, with 120, transaction 121 waits.
                    batchTrans = batchTrans.Where(trns => trns.UniqueIdTransaction <= KeepAliveParser.LastTransactionId);
                }
                Queue<Transaction> transToSend = new Queue<Transaction>(batchTrans);
                while (transToSend.Count > 0 && (currentStatus == Status.Responding || currentStatus == Status.Recovering))
                {
                    Transaction curTrans = transToSend.Dequeue();
                    String serializationFormat = Configuration.GetValue(SectionDef.GalnoVo, ParamDef.BatchMessage);
                    // The hash input joins the MAC address, the formatted transaction and the
                    // shared key in that order, so the receiver must join them the same way.
                    Command = DataFormatter.FormatGalnoVoData(serializationFormat, curTrans.FormattedTransaction, HashMD5.GetHashMD5(BspId.GetMacAddress() + curTrans.FormattedTransaction + Configuration.GetValue(SectionDef.GalnoVo, ParamDef.SharedKey)), DateTime.Now);
                    // This time is taken before the request and stored as the sent time.
                    DateTime timestamp = DateTime.Now;
                    if (!DoHttpGetRequest())
                    {
                        currentStatus = Status.NotResponding;
                    }
                    else
                    {
                        // Response received
                        if (HttpResponse.Contains(RESPONSE_OK))
                        {
                            // Response OK
                            TransactionDbWrapper.UpdateAsSent(curTrans, timestamp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole block, and transactions not yet acknowledged stay
                // unsent.
                ExceptionManager.ManageClassException(ex, "Error processing GalnoVo batch block");
            }
        }
    }
}
