namespace ZTTransactions.ClassDbWrappers
{
	using System;
	using System.Collections.Generic;
	using System.Data.SQLite;

	using ZTTransactions.Classes;
	using SQLiteDBManager;

	/// <summary>
	/// Classe que faz a interface de DB
	/// </summary>
	internal class TransactionDbWrapper
	{
		#region Table attribution

		private const string TABLE_NAME = "TRANSACTIONS";
		/// <summary>
		/// Stays empty until CreateTable runs, so Insert depends on CreateTable having been called
		/// first.
		/// </summary>
		private static string insertStatement = string.Empty;

		#endregion

		#region Table Management (Create, Read ,Write)

		/// <summary>
		/// Executa código de criação de tabela para objecto Transation.
		/// </summary>
		internal static void CreateTable()
		{
			List<SQLiteColumn> definition = new List<SQLiteColumn>();

			// PRIMARYKEY is represented by Unique Id of transaction (IDTRANSACTION)
			// In first place we build the primary key...
			SQLiteColumn primaryKey = new SQLiteColumn("IDTRANSACTION", SQLiteDBType.Integer);
			// IDTRANSACTION grows with every insert, so "oldest" in DeleteOldestTrasactions and
			// the maxId cut-off in recovery both rest on insertion order.
			primaryKey.AutoIncrement = true;
			primaryKey.PrimaryKey = true;

			// IDTICKET
			SQLiteColumn idTicket = new SQLiteColumn("IDTICKET", 40);

			// DIRECTION
			SQLiteColumn direction = new SQLiteColumn("DIRECTION", SQLiteDBType.Integer);

			// TSTRANSACTION
			SQLiteColumn tsTransaction = new SQLiteColumn("TSTRANSACTION", SQLiteDBType.DateTime);

			// CODREASON
			SQLiteColumn codReason = new SQLiteColumn("CODREASON", 2);

			// SENT
			SQLiteColumn sent = new SQLiteColumn("SENT", SQLiteDBType.Boolean);

			// TYPE
			SQLiteColumn type = new SQLiteColumn("TYPE", 1);
			// When nothing is supplied for TYPE, "P" is stored.
			type.DefaultValue = "P";

			// TSSENT
			SQLiteColumn tsSent = new SQLiteColumn("TSSENT", SQLiteDBType.DateTime);

			definition.Add(primaryKey);
			definition.Add(idTicket);
			definition.Add(direction);
			definition.Add(tsTransaction);
			definition.Add(codReason);
			definition.Add(sent);
			definition.Add(type);
			definition.Add(tsSent);

			SQLiteTable table = new SQLiteTable(TABLE_NAME);
			table.CreateTable(definition);
			// The insert statement is cached here and reused by every later Insert call.
			insertStatement = table.GetInsertStatement();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Insere uma Transaction na DB com os dados recebidos em Parâmetro.
		/// Identificador da transação apenas será utilizado internamente no TOTEM. Não será utilizado no TandA.
		/// </summary>
		/// <param name="tran">Transação a inserir</param>
		internal static long Insert(Transaction tran)
		{
			// Preenche colunas da tabela
			string sql = insertStatement;
			// Holds seven values while only six are filled, so the seventh stays null. The values
			// follow the column order of the insert statement without the auto-increment key.
			object[] values = new object[7];

			values[0] = tran.IdTicket;
			values[1] = (int)tran.Direction;
			values[2] = tran.TimeStamp;
			values[3] = tran.CodReason;
			// New rows always start as not sent. UpdateAsSent is what later sets SENT to 1.
			values[4] = 0;
			values[5] = tran.Type;

			SQLiteDatabase.ExecuteNonQuery(DBUtils.EscapeCommand(sql, values));
			// last_insert_rowid is tied to the connection, so it returns this row's id only while
			// no other insert runs on the same connection between these two calls.
			return long.Parse(SQLiteDatabase.ExecuteScalar("SELECT last_insert_rowid()").ToString());
		}

		#endregion

		#region Update methods

		/// <summary>
		/// Actualiza na DB uma Transaction da tabela TRANSACTIONS.
		/// Esta transacção é assinalada como tendo sido transmitida com sucesso, sendo gravado o Timestamp sent para a mesma.
		/// </summary>
		/// <param name="tran">Transacção a actualizar como transmitida na DB</param>
		/// <param name="timeStamp">timestamp atribuído à transacção sent.(Timestamp considerado o timestamp final da transmissão da transacção)</param>
		internal static void UpdateAsSent(Transaction tran, DateTime timeStamp)
		{
			SQLiteDatabase.ExecuteNonQuery(string.Format(
				"UPDATE TRANSACTIONS SET SENT=1,TSSENT='{1:yyyy-MM-dd HH:mm:ss}' WHERE IDTRANSACTION={0}",
				tran.UniqueIdTransaction, timeStamp));
		}

		/// <summary>
		/// Actualiza na DB todas as Transactions cuja a data é igual ou mais recente à recebida como parametro.
		/// Esta Transacções são assinaladas como não tendo sido transmitidas.
		/// </summary>
		/// <param name="recoverFrom">DataTime inicial (todas as transacções da tabela TRANSACTIONS cuja a data é igual ou mais recente à recebida como parametro são assinaladas como não transmitidas.</param>
		/// <param name="maxId">Max identificador de transação até onde será actualizado a enviada a false. Parametro v2.35 ou superior</param>
		/// <returns>Número de Transacções actualizadas</returns>
		internal static int UpdateAsNotSentAllNextToDateTime(DateTime recoverFrom, long maxId)
		{
			// When maxId is zero or below, every row from recoverFrom onwards is reset, including
			// rows added after the recovery point.
			if (maxId > 0)
			{
				return SQLiteDatabase.ExecuteNonQuery(string.Format(
					"UPDATE TRANSACTIONS SET SENT=0 WHERE TSTRANSACTION >='{0:yyyy-MM-dd HH:mm:ss}' AND IDTRANSACTION <= {1}",
					recoverFrom, maxId));
			}
			else
			{
				return SQLiteDatabase.ExecuteNonQuery(string.Format(
					"UPDATE TRANSACTIONS SET SENT=0 WHERE TSTRANSACTION >='{0:yyyy-MM-dd HH:mm:ss}'", recoverFrom));
			}
		}

		#endregion

		#region Get methods

		/// <summary>
		/// Retorna no máximo 'limitTo' Transactions da tabela TRANSACTIONS que ainda não foram enviadas (enviado==0) para o sistema TA.
		/// </summary>
		/// <param name="limitTo">Quantidade máxima de Transactions a retornar</param>
		/// <returns>Lista de Transactions não enviadas</returns>
		internal static IEnumerable<Transaction> GetAllTransactionsToSend(int limitTo)
		{
			// The limit is appended to the WHERE text. For example, limitTo 50 gives "WHERE SENT=0
			// LIMIT 50".
			return GetAllBy(string.Concat("SENT=0 LIMIT ", limitTo));
		}

		/// <summary>
		/// Retorna todas as Transactions da tabela TRANSACTIONS que ainda não foram enviadas (enviado==0) para o sistema TA.
		/// </summary>
		/// <returns>Lista de Transactions não enviadas</returns>
		internal static IEnumerable<Transaction> GetAllTransactionsToSend()
		{
			return GetAllBy("SENT=0");
		}

		/// <summary>
		/// Retorna a quantidade de linhas da tabela TRANSACTIONS (apenas as não enviadas, se 'notSentOnly').
		/// </summary>
		/// <returns>Quantidade de linhas da tabela TRANSACTIONS</returns>
		internal static int GetCount(bool notSentOnly)
		{
			string where = string.Empty;
			if (notSentOnly)
			{
				where = " WHERE SENT=0";
			}

			object obj = SQLiteDatabase.ExecuteScalar("SELECT COUNT(*) FROM TRANSACTIONS" + where);
			// COUNT(*) always returns a single number, so an empty table gives 0.
			return int.Parse(obj.ToString());
		}

		/// <summary>
		/// Retorna o maior id de transações marcadas como enviadas
		/// </summary>
		/// <returns></returns>
		internal static long GetMaxIdSent()
		{
			object retVal = SQLiteDatabase.ExecuteScalar("SELECT MAX(IDTRANSACTION) FROM TRANSACTIONS WHERE SENT=1");
			// Over an empty result set MAX returns SQL NULL, which comes back as DBNull.
			if (retVal == null || retVal is DBNull)
			{
				return 0;
			}
			else
			{
				return long.Parse(retVal.ToString());
			}
		}

		/// <summary>
		/// Retorna uma Lista de Transactions da Tabela TRANSACTIONS filtrada pelo parametro _filter.
		/// Esta Lista é construida através da execução do SQL "SELECT * FROM TRANSACTIONS WHERE " + _filter;
		/// </summary>
		/// <param name="filter">Filtro a aplicar na condição WHERE(do SQL de selecção)</param>
		/// <returns>Lista de Objectos do tipo Transaction</returns>
		internal static IEnumerable<Transaction> GetAllBy(string filter)
		{
			List<Transaction> resultList = new List<Transaction>();
			// An empty filter reads the whole table. Any other text is placed after WHERE exactly
			// as given.
			string condition = filter == string.Empty ? string.Empty : " WHERE " + filter;

			string cmdText = "SELECT * FROM TRANSACTIONS" + condition;
			SQLiteDataReader reader = SQLiteDatabase.ExecuteReader(cmdText);
			// The whole result is read into a list and the reader is closed before returning, also
			// when a row fails to read, so callers never hold the reader open.
			using (reader)
			while (reader.Read())
			{
				Transaction tran = GetOneFromReader(reader);
				resultList.Add(tran);
			}

			return resultList;
		}

		/// <summary>
		/// Retorna a lista de todas as Transactions da tabela TRANSACTIONS.
		/// </summary>
		/// <returns>Lista de Transactions</returns>
		internal static IEnumerable<Transaction> GetAll()
		{
			return GetAllBy(string.Empty);
		}

		#endregion

		#region Delete Methods

		/// <summary>
		/// Apaga todas as Transactions da tabela TRANSACTIONS da DB.
		/// </summary>
		internal static void DeleteAllTransactions()
		{
			SQLiteDatabase.ExecuteNonQuery("DELETE FROM TRANSACTIONS");
		}

		/// <summary>
		/// Apaga as transacções mais antigas, deixando na tabela apenas o número recebido no parametro 'numberToKeep'. 
		/// Para apagar as transacções em excesso, é feita primeiro uma contagem no número de registos existentes na tabela "TRANSACTIONS". 
		/// Só é apagada alguma linha se o número de registos na tabela for superior ao numero pretendido indicado em 'numberToKeep'.
		/// </summary>
		/// <param name="numberToKeep">Número de Transacções a manter na tabela</param>
		internal static void DeleteOldestTrasactions(int numberToKeep)
		{
			try
			{
				string count = SQLiteDatabase.ExecuteScalar("SELECT COUNT(IDTRANSACTION) FROM TRANSACTIONS").ToString();
				int totalNumberTrans = int.Parse(count);
				// For example, with 1200 rows and numberToKeep 1000, overload is 200 and the 200
				// lowest ids are deleted, whether they were sent or not.
				int overload = totalNumberTrans - numberToKeep;
				if (overload > 0)
				{
					string delete = "DELETE FROM TRANSACTIONS WHERE IDTRANSACTION IN " +
						"(SELECT IDTRANSACTION FROM TRANSACTIONS ORDER BY IDTRANSACTION ASC LIMIT " + overload + ")";
					SQLiteDatabase.ExecuteNonQuery(delete);
				}
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this line.
				throw ex; // Não trata a excepção, delega no chamador 
			}
		}

		/// <summary>
		/// Apaga todas as Transactions mais antigas que o número de dias indicado no parametro daysToKeep e que já tenham sido convenientemente enviadas para o TA.
		/// Só são apagadas Transactions com "SENT=1"
		/// Valor devolvido:
		/// true: eliminação executada.
		/// Em caso de erro a excepção é delegada no chamador.
		/// </summary>
		/// <returns>Se a transacção foi executada com sucesso</returns>
		internal static bool DeleteOlderThanDays(int daysToKeep)
		{
			// Só vamos apagar as transacções já enviadas para o TA
			// Esta limpeza é usada para limpar a tabela, para que tenha sempre entradas com alguma "antiguidade".
			// É usada no Recover, para que possa ter como base um TimeStamp.

			string sql;

			try
			{
				// The cut-off is midnight of today minus daysToKeep. For example, daysToKeep 30
				// deletes rows dated before the start of the day 30 days ago.
				DateTime deleteOlderThen = DateTime.Today.AddDays(-daysToKeep);

				// Efectua a eliminação
				sql = string.Format("DELETE FROM TRANSACTIONS WHERE TSTRANSACTION < '{0:yyyy-MM-dd HH:mm:ss}' AND SENT = 1", deleteOlderThen);
				SQLiteDatabase.ExecuteNonQuery(sql);

				// The method returns true on success; every failure leaves through the exception
				// instead.
				return true;
			}
			catch (Exception ex)
			{
				throw ex; // Não trata a excepção, delega no chamador 
			}
		}

		#endregion

		#region Not widely visible methods

		/// <summary>
		/// Cria um objecto do tipo Transaction em função da linha que esta sendo lida.
		/// Assume que sabe em qual colunas deve ir, conforme o campo da linha actual da leitura (currentReadRecord) da BD
		/// Esta tabela deve estar ABERTA.
		/// </summary>
		/// <returns>Objecto do tipo Transactions que deve corresponder à linha lida da TABELA Onde estamos posicionados em CurrentReadRecord</returns>
		private static Transaction GetOneFromReader(SQLiteDataReader reader)
		{
			// SENT and TSSENT are not read here, so the returned objects carry no sent state.
			return new Transaction
			{
				UniqueIdTransaction = long.Parse(reader["IDTRANSACTION"].ToString()),
				IdTicket = reader["IDTICKET"].ToString(),
				Direction = (Direction)int.Parse(reader["DIRECTION"].ToString()),
				CodReason = reader["CODREASON"].ToString(),
				TimeStamp = DateTime.Parse(reader["TSTRANSACTION"].ToString()),
				Type = reader["TYPE"].ToString()
			};
		}

		#endregion
	}
}
