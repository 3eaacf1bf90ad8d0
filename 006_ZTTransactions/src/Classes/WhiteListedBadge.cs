namespace ZTTransactions.Classes
{
	using ZTTransactions.HRPortal;

	/// <summary>
	/// Classe que representa uma linha do ficheiro WHITELISTEDBADGE
	/// </summary>
	public class WhiteListedBadge : IHRPortalData
	{
		#region Atributos

		// idTicket do cartão
		private string _idTicket = string.Empty;

		// idSubcomp do cartão
		private string _idSubcomp = string.Empty;

		// idSubject do cartão
		private string _idSubject = string.Empty;

		#endregion

		#region Propriedades computadas

		/// <summary>
		/// Propriedade _idTicket
		/// </summary>
		public string IdTicket
		{
			get
			{
				return this._idTicket;
			}

			internal set
			{
				this._idTicket = value;
			}
		}

		/// <summary>
		/// Propriedade _idSubcomp
		/// </summary>
		public string IdSubcomp
		{
			get
			{
				return this._idSubcomp;
			}

			internal set
			{
				this._idSubcomp = value;
			}
		}

		/// <summary>
		/// Propriedade _idSubject
		/// </summary>
		public string IdSubject
		{
			get
			{
				return this._idSubject;
			}

			internal set
			{
				this._idSubject = value;
			}
		}
		#endregion

		/// <summary>
		/// Only rows exactly 67 characters long are used; any other row leaves the object empty.
		/// </summary>
		internal void FillFromGalnoVoRow(string receivedStringData)
		{
			if (receivedStringData.Length == 67)
			{
				this._idSubcomp = "XXXXXX";
				this._idSubject = receivedStringData.Substring(30, 10);
				// The ticket is taken from characters 2 to 17 and the subject from 30 to 39. The
				// subcomp has no field in this format and gets a fixed value.
				this._idTicket = receivedStringData.Substring(2, 16);
			}
		}

		#region IHRPortalData Members

		/// <summary>
		/// Método fill from HRPortal Row
		/// </summary>
		/// <param name="row">Dados para preencher da instância</param>
		public void FillFromHRPortalRow(string row)
		{
			// A row is split into four fields. Field 2 is not used.
			string[] subject = Global.SplitWBSRow(row, 4);
			_idSubcomp = subject[0];
			_idSubject = subject[1];
			_idTicket = subject[3];
		}

		#endregion
	}
}
