namespace ZTTransactions.Classes
{
	using ZTTransactions.HRPortal;

	/// <summary>
	/// Classe que representa um Reason
	/// </summary>
	public class Reason : IHRPortalData
	{
		#region Atributos

		/// <summary>
		/// Nome do Ficheiro onde se encontra a tabela no GalnoVo
		/// </summary>
		internal static string GalnoVoServerFileName
		{
			get { return "REASONS.TXT"; }
		}

		/// <summary>
		/// Código do reason
		/// </summary>
		private string _codReason = string.Empty;

		/// <summary>
		/// Descrição do reason
		/// </summary>
		private string _dsReason = string.Empty;

		#endregion

		#region Propriedades Computadas

		/// <summary>
		/// Obtém o código do reason
		/// </summary>
		public string CodReason
		{
			get { return this._codReason; }
			internal set { this._codReason = value; }
		}

		/// <summary>
		/// Obtém a descrição do reason
		/// </summary>
		public string DsReason
		{
			get { return this._dsReason; }
			internal set { this._dsReason = value; }
		}

		#endregion

		#region IHRPortalData Members

		/// <summary>
		/// Método fill from HRPortal Row
		/// </summary>
		/// <param name="row">Dados para preencher da instância</param>		
		public void FillFromHRPortalRow(string row)
		{
			// The row is split into three fields. Field 0 is not used.
			string[] values = Global.SplitWBSRow(row, 3);
			this._codReason = values[1];
			this._dsReason = values[2];
		}

		#endregion

		internal void FillFromGalnoVoRow(string receivedStringData)
		{
			// Only the first two comma fields are used. A description that itself contains a comma
			// is cut at that comma.
			string[] csvValues = receivedStringData.Split(new char[] { ',' });

			this._codReason = csvValues[0];

			// A row with no comma keeps an empty description.
			if (csvValues.Length > 1)
			{
				this._dsReason = csvValues[1];
			}
		}
	}
}
