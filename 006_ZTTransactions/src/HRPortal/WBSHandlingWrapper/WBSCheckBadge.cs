namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
	using System.Collections.Generic;
	using ZTTransactions.Classes;
	using ZTUtilities;
	using ZTUtilities.Logging;
	using ZTUtilities.WebServiceHandling;
	using ZTTransactions.HRPortal.WBSHRClient;
	using ZTTransactions.HRPortal;

	/// <summary>
	/// Wraps the badge check service call and turns a successful reply into an HRUser.
	/// </summary>
	internal class WBSCheckBadge : WBSClientERMTotem
	{
		public WBSCheckBadge()
			: base("usws_fwbcheckbadge")
		{
		}

		/// <summary>
		/// Executa o serviço remoto com os parametros recebidos, tratando os retornos e conversões necessárias, conforme o metdo do negócio tem que efectuar.
		/// Se a resposta for Success, os dados devolvidos são convertidos num objecto HRUser.
		/// </summary>
		/// <param name="badge">Numero associado ao cartão</param>
		/// <returns>Resposta devolvida pelo sitema HRPortal</returns>
		public ZTWBSResponse<HRUser> RunCheckBadge(string badge)
		{
			ZTWBSResponse<List<string>> wbsResponse = RunERMWbs(badge);

			// Any status above Success is passed on without data, including IndividualRowError.
			if (wbsResponse.Status > StatusValues.OK)
			{
				return new ZTWBSResponse<HRUser>(wbsResponse.Status, wbsResponse.ErrorCode, wbsResponse.Message);
			}

			try
			{
				HRUser data = new HRUser();
				data.FillFromHRPortalRow(wbsResponse.DataContent, wbsResponse.Message, badge);

				ZTWBSResponse<HRUser> retVal = new ZTWBSResponse<HRUser>(StatusValues.OK, 0, wbsResponse.Message, data);

				return retVal;
			}
			catch (WBSRowParseException rParseEx)
			{
				LogWriter.WriteLogEntryUnexpectedException(rParseEx);
				return new ZTWBSResponse<HRUser>(StatusValues.WrongFileFormat, rParseEx);
			}
		}
	}
}
