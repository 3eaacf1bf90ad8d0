namespace ZTTransactions.GalnoVo
{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;

	using BravoNor;
	using ZTUtilities;

	/// <summary>
	/// Classe que representa o pedido de dados em formato Http
	/// </summary>
	internal class HttpRequest
	{
		#region Atributes

		HttpWebRequest request;
		HttpWebResponse response;
		string url;
		int timeout;
		string responseBody;
		/// <summary>
		/// Built once in the constructor, so proxy changes made later do not reach this request.
		/// </summary>
		WebProxy proxy;

		#endregion

		public string Response
		{
			get
			{
				return this.responseBody;
			}
		}

		#region Constructor

		/// <summary>
		/// Inicializa a instancia do HttpRequest
		/// </summary>
		/// <param name="url">endereço a aceder</param>
		public HttpRequest(string url)
		{
			this.url = url;
			this.timeout = Configuration.GetValueAsInt(SectionDef.System, ParamDef.SoapHttpTimeout);
			this.proxy = ZTUtilities.Utility.WebProxyManager.GetProxy();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Método público que efectua o pedido ao sistema
		/// </summary>
		public bool MakeRequest()
		{
			StringBuilder sb = new StringBuilder();

			request = (HttpWebRequest)WebRequest.Create(this.url);

			try
			{
				// Aplicar o proxy
				request.Proxy = this.proxy;
				request.Timeout = this.timeout;

				response = (HttpWebResponse)request.GetResponse();

				Byte[] chunk = new Byte[8192];

				Stream resStream = response.GetResponseStream();

				// Lê o stream na totalidade, independentemente do cabeçalho Transfer-Encoding
				int bytesRead = 0;
				do
				{
					bytesRead = resStream.Read(chunk, 0, chunk.Length);
					if (bytesRead != 0)
					{
						// Bytes are decoded as ASCII, so non-ASCII characters become '?'. Each
						// chunk decodes alone, which is valid only because ASCII is single-byte.
						sb.Append(Encoding.ASCII.GetString(chunk, 0, bytesRead));
					}
				}
				while (bytesRead > 0);

				responseBody = sb.ToString();

				return true;
			}
			catch (WebException ex)
			{
				if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					// On an HTTP error status, the body holds "status - description" instead of
					// the content, and the method returns false.
					response = (HttpWebResponse)ex.Response;
					if (response != null)
					{
						responseBody = response.StatusCode + " - " + response.StatusDescription;
					}
				}
				else
				{
					responseBody = ex.Status + " - " + ex.Message;
				}

				return false;
			}
			catch (Exception)
			{
				// Any other failure, including one during the read, replaces the body with this
				// fixed text.
				responseBody = "No Server Response";

				return false;
			}
			finally
			{
				if (response != null)
				{
					// The response is closed on every path, including after a protocol error.
					response.Close();
				}
			}
		}

		#endregion
	}
}
