/*
 * Sends one transaction to the GalnoVo server and stores it in the local database, depending on
 * the mode that GalnoVoKeepAlive.Start loaded. Transactions not confirmed by the server stay
 * unsent in the database.
 */
using System;

using CommonUtilities;
using CommonUtilities.BSP;
using ZTUtilities;
using ZTUtilities.Logging;
using BravoNor;
using ZTUtilities.Utility;
using ZTTransactions.Classes;
using ZTTransactions.ClassDbWrappers;

namespace ZTTransactions.GalnoVo.Operations
{	
	/// <summary>
	/// Class that transforms and collects data in an Online way, then sends it as needed.
	/// </summary>
	internal class GalnoVoOnline: GalnoVoHttpGet
	{
		private const string RESPONSE_OK = "ack=1";

        public long DoOnlineBlock(Transaction trns)
		{
            try
            {
                if (currentMode == GalnoVoMode.Offline)
                {
                    // In Offline mode nothing is sent; the row is only stored.
                    return TransactionDbWrapper.Insert(trns);
                }
                else
                {
                    string urlcommand = Configuration.GetValue(SectionDef.GalnoVo, ParamDef.OnLineMessage);
                    // The request carries the formatted transaction and an MD5 of the MAC address,
                    // the transaction and the shared key, concatenated in that order.
                    Command = DataFormatter.FormatGalnoVoData(urlcommand, trns.FormattedTransaction, HashMD5.GetHashMD5(BspId.GetMacAddress() + trns.FormattedTransaction + Configuration.GetValue(SectionDef.GalnoVo, ParamDef.SharedKey)), DateTime.Now);

                    // Captured before the request, so the sent date marks when sending began.
                    DateTime transactionSendDate = DateTime.Now;
                    // A failure in Online mode stores the row as unsent. A failure in any other
                    // non-Offline mode falls through to the else branch.
                    if (DoHttpGetRequest() == false && currentMode == GalnoVoMode.Online)
                    {
                        return TransactionDbWrapper.Insert(trns);
                    }
                    else
                    {
                        long transactionId = TransactionDbWrapper.Insert(trns);
                        trns.UniqueIdTransaction = transactionId;
                        // The row is marked sent only when the response contains "ack=1".
                        if(HttpResponse.Contains(RESPONSE_OK))
                            TransactionDbWrapper.UpdateAsSent(trns, transactionSendDate);
                        return transactionId;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageClassException(ex, "Error processing GalnoVo OnLine block");
                // Zero tells the caller that no transaction id was obtained.
                return 0;
            }
		}
	}
}
