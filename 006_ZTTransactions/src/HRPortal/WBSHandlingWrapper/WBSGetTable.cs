namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
	using System.Collections.Generic;
	using ZTUtilities;
	using ZTUtilities.Logging;
	using ZTUtilities.WebServiceHandling;
	using ZTTransactions.HRPortal.WBSHRClient;
	using ZTTransactions.HRPortal;

	/// <summary>
	/// T needs a parameterless constructor so that one instance can be built and filled per
	/// returned row.
	/// </summary>
	internal class WBSGetTable<T> : WBSClientERMTotem where T : IHRPortalData, new()
	{
		public WBSGetTable()
			: base("usws_fwbgettable")
		{
		}

		/// <summary>
		/// Executa o serviço remoto com os parametros recebidos, tratando os retornos e conversões necessárias, conforme o metdo do negócio tem que efectuar.
		/// Cada linha devolvida é convertida num objecto do tipo T.
		/// </summary>
		/// <param name="tableName">Nome da tabela a obter</param>
		/// <param name="info">Informação adicional do pedido</param>
		/// <returns>Resposta devolvida pelo sitema HRPortal</returns>
		public ZTWBSResponse<List<T>> RunGetTable(string tableName, string info)
		{
			ZTWBSResponse<List<string>> wbsResponse = RunERMWbs(tableName, info);

			if (wbsResponse.Status > StatusValues.OK)
			{
				return new ZTWBSResponse<List<T>>(wbsResponse.Status, wbsResponse.ErrorCode, wbsResponse.Message);
			}

			try
			{
				List<T> allData = new List<T>();
				foreach (string twbs_row in wbsResponse.DataContent)
				{
					T data = new T();
					// One bad row discards the whole table: the partial list is dropped and
					// WrongFileFormat is returned.
					data.FillFromHRPortalRow(twbs_row);
					allData.Add(data);
				}

				return new ZTWBSResponse<List<T>>(StatusValues.OK, 0, wbsResponse.Message, allData);
			}
			catch (WBSRowParseException rParseEx)
			{
				LogWriter.WriteLogEntryUnexpectedException(rParseEx);
				return new ZTWBSResponse<List<T>>(StatusValues.WrongFileFormat, rParseEx);
			}
		}
	}
}
