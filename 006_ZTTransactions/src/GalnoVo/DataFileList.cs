namespace ZTTransactions.GalnoVo
{
	using System.Collections.Generic;

	/// <summary>
	/// Uma lista com os dados lidos de um ficheiro e com informação do estado do mesmo, 
	/// de modo a permitir que seja indicado o sucesso ou insucesso da sua cópia.
	/// </summary>
	/// <typeparam name="T">Tipo de objectos que irão ser carregados</typeparam>
	internal class DataFileList<T> : List<T>
	{
		#region Attributes

		/// <summary>
		/// Propriedade que armazena o estado do ficheiro lido
		/// </summary>
		private File_Status _status;

		#endregion

		#region Construtores

		/// <summary>
		/// Construtor que cria uma instância do objecto DataFileList
		/// </summary>
		public DataFileList()
			: base()
		{
		}

		#endregion

		/// <summary>
		/// Propriedade que armazena o estado do ficheiro lido
		/// </summary>
		public File_Status FileStatus
		{
			get
			{
				return this._status;
			}

			set
			{
				this._status = value;
			}
		}
	}
}
