namespace ZTTransactions.HRPortal
{
	using System;
	using System.Threading;
	using System.Collections.Generic;

	using CommonUtilities;
	using CommonUtilities.OS;
	
	using BravoNor;
	using ZTUtilities;
	using ZTUtilities.ThreadManager;
	using ZTUtilities.Logging;
	using ZTUtilities.Utility;
	using ZTUtilities.WebServiceHandling;
	using ZTTransactions.HRPortal.WBSHandlingWrapper;
	using ZTTransactions.Messages;

	/// <summary>
	/// Sends a periodic keep-alive that carries message acknowledgements, then uses the reply to
	/// set the system clock, the connection state and the incoming message queue.
	/// </summary>
	internal class HRPortalKeepAlive 
	{
		#region Attribution

		/// <summary>
		/// Variável para a Thread do Keep Alive
		/// </summary>
		private static ZTThread thrKeepAlive = null;

		/// <summary>
		/// Estatico que armazena as mensagens extra para serem apresentadas na consola
		/// </summary>
		private static string extra_message = string.Empty;

		public static string ExtraMessage
		{
			get
			{
				return extra_message;
			}
			set
			{
				extra_message = value;
			}
		}
		/// <summary>
		/// Invocação do WBS
		/// </summary>
		private WBSKeepAlive wbsKa;

		/// <summary>
		/// tempo de sleep da thread
		/// </summary>
		private int sleepingTime;

		#endregion

		#region Public methods

		/// <summary>
		/// Inicia thread do Keep Alive
		/// </summary>
		public void Start()
		{
			try
			{
				this.sleepingTime = Configuration.GetValueAsInt(
					SectionDef.HRPortal,
					ParamDef.KeepAliveBlocksPeriod) * 1000; // parametro em segundos

				// The thread is stored in a static field, so if several instances are started, the
				// last Start decides which thread Stop ends.
				thrKeepAlive = new ZTThread(
					new Action(this.KeepAliveExecutor),
					this.sleepingTime,
					ThreadPriority.BelowNormal,
					"HRPortalKeepAlive",
					5002);
				thrKeepAlive.Start();
			}
			catch (Exception ex)
			{
				ExceptionManager.ManageClassException(ex, "Error starting KeepAlive thread");
			}
		}

		/// <summary>
		/// Termina thread do Keep Alive
		/// </summary>
		public void Stop()
		{
			try
			{
				thrKeepAlive.Stop();
			}
			catch (Exception ex)
			{
				ExceptionManager.ManageClassException(ex, "Error stopping KeepAlive thread");
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// execução do processo do Keep Alive
		/// </summary>
		private void KeepAliveExecutor()
		{
			try
			{
				// The interval is set again on every run, so the thread keeps this instance's
				// period.
				thrKeepAlive.SleepingTime = this.sleepingTime;

				if (this.wbsKa == null)
				{
					this.wbsKa = new WBSKeepAlive();
				}

				// Enviar eventuais Acknowledges para o sistema
				List<Message> processedAndNotSent = MessagesTable.GetAllToBeSent();

				// Inicia a recolha de dados para o Keep Alive
				ZTWBSResponse<List<string>> wbsResponse = new ZTWBSResponse<List<string>>(StatusValues.ConnectionFailed, 0, string.Empty, null);

				// lê o número de tentativas de ligação
				int maxRetries = Configuration.GetValueAsInt(SectionDef.HRPortal, ParamDef.KeepAliveMaxCallsAttempts);
				// This value is used as the pause in milliseconds between retries, not as the
				// request timeout.
				int webServiceTimeoutConnection = Configuration.GetValueAsInt(SectionDef.HRPortal, ParamDef.KeepAliveCallsAttemptsBlocksPeriod);

				// coloca o número de tentativas de ligação a zero para puder iniciar no while
				int currentRetry = 0;

				// lê a informação de estado do totem local
				string numTotem = GetStatusInfo();

				// constrói a lista de mensagens de 'Ack' para enviar
				string messagesList = GetAckMessages(processedAndNotSent);

				// Only the last attempt is timed; this is the time passed to the clock correction.
				int timeSpentInWbs = 0;

				// enquanto não obtiver uma resposta por parte do sistema, e não ultrapassar o número máximo de tentativas
				while (wbsResponse.Status > StatusValues.IndividualRowError && currentRetry < maxRetries)
				{
					int tickStart = Environment.TickCount;

					// tenta executar o método remoto
					wbsResponse = this.wbsKa.RunKeepAlive(numTotem, messagesList);

					timeSpentInWbs = Environment.TickCount - tickStart;

					currentRetry++;

					// se não obteve uma resposta válida
					if (wbsResponse.Status > StatusValues.IndividualRowError && currentRetry < maxRetries)
					{
						// There is no pause after the last failed attempt, so the run ends at
						// once.
						Thread.Sleep(webServiceTimeoutConnection);
					}
				}

				// Determinar estado da Ligação
				ConnectionStatus connection = default(ConnectionStatus);
				if (wbsResponse.Status == StatusValues.OK)
				{
					connection = ConnectionStatus.Online;
				}
				else if (wbsResponse.Status == StatusValues.IndividualRowError)
				{
					connection = ConnectionStatus.NotRegistered;
				}
				else
				{
					connection = ConnectionStatus.Offline;
				}

				// Both Success and IndividualRowError are handled here. The reply text is expected
				// as "dd/MM/yyyy|HH:mm:ss", optionally followed by a time zone bias and "MAINT".
				if (wbsResponse.Status <= StatusValues.IndividualRowError)
				{
					// Foi bem sucedido, por isso actualiza a data/hora do PC para corresponder à do sistema central
					string[] dateTimeStr = wbsResponse.Message.Split(new char[] { '|' });

					// Converter para DateTime
					DateTime date = DataParser.ParseExactDateTime(dateTimeStr[0], "dd/MM/yyyy");
					// With fewer than two fields this throws, and the catch below runs before
					// SetNewStatus is reached.
					TimeSpan time = DataParser.ParseExactDateTime(dateTimeStr[1], "HH:mm:ss").TimeOfDay;
					DateTime fullDateTime = date.Add(time);

					// The clock is only changed in HRPortal mode. Parsing still runs in other
					// modes, so a malformed reply fails there as well.
					if (ZTTransactionsManager.CurrentMode == ZTTransactions.TandAClientMode.HRPortal)
					{
						if (dateTimeStr.Length >= 3)
						{
							// Incluiu informação de Time Zone Bias
							int tzBias = DataParser.ParseTimeZoneBias(dateTimeStr[2]);
							SysTime.UpdateSystemTime(timeSpentInWbs, fullDateTime, tzBias);
						}
						else
						{
							// Time Zone Bias não foi incluído.
							SysTime.UpdateSystemTime(timeSpentInWbs, fullDateTime);
						}
					}

					// ver se o totem está em manutenção:
					if (dateTimeStr.Length >= 4 &&
						dateTimeStr[3].ToUpper().Equals("MAINT") &&
						connection == ConnectionStatus.Online)
					{
						// Maintenance is reported only when the reply was a full Success;
						// NotRegistered is left as it is.
						connection = ConnectionStatus.Maintenance;
					}
				}

				// Actualizar estado da Ligação
				GarriRexConnectionStatus.SetNewStatus(connection);

				// Processar mensagens obtidas quando o WBS foi bem sucedido
				if (wbsResponse.Status == StatusValues.OK)
				{
					// Marcar as mensagens que acabaram de ser enviadas como enviadas!
					foreach (Message message in processedAndNotSent)
					{
						// Messages are marked as sent only after a Success reply, so an
						// acknowledgement that failed is sent again on the next run.
						message.SetAsSent();
					}

					// Processar cada uma das mensagens obtidas
					foreach (string postedMessage in wbsResponse.DataContent)
					{
						Message message = new Message(postedMessage);
						MessagesTable.EnqueueMessage(message);
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.ManageClassException(ex, "Error processing HRPortal KeepAlive");
			}
		}

		/// <summary>
		/// Obtém a lista de mensagens para acknowledge.
		/// </summary>
		/// <param name="processedAndNotSent">mensagens a enviar</param>
		/// <returns>lista de mensagens</returns>
		private string GetAckMessages(List<Message> processedAndNotSent)
		{
			string ackMessages = string.Empty;
			foreach (Message message in processedAndNotSent)
			{
				if (message.CpRowNum > 0)
				{
					// Only positive row numbers are sent. For example, rows 5, 0 and 9 give "5|9".
					ackMessages += message.CpRowNum + "|";
				}
			}

			return ackMessages.TrimEnd(new char[] { '|' });
		}

		/// <summary>
		/// Obtém lista de informação de status.
		/// </summary>
		/// <returns>lista de informações de status</returns>
		private string GetStatusInfo()
		{
			string numTotem = Configuration.GetValue(SectionDef.HRPortal, ParamDef.StatusInfoFormat);

			return ZTStandardFormat.FormatAll(numTotem, DateTime.Now, extra_message);
		}

		#endregion
	}
}
