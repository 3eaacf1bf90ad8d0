namespace ZTUtilities.WebServiceHandling
{
	/// <summary>
	/// OK means success; KO_* are refusals before any call; EX_* are exceptions. The values
	/// between WARN and KO are ordered by severity, as callers compare them: up to
	/// IndividualRowError the server answered and its reply is read, up to ParseError the server
	/// answered, above ClientWarning the call itself failed.
	/// </summary>
	public enum StatusValues
	{
		OK,
		WARN,
		IntegrationRejected,
		ApplicationNotFound,
		NoDataReceived,
		ErrorEmptyResponseData,
		ErrorInvalidResponseData,
		WrongFileFormat,
		RowParseError,
		WbsxClientAssemblyError,
		IndividualRowError,
		ParseError,
		ClientWarning,
		InvalidInput,
		OperationRejected,
		Unprocessable,
		HandlingError,
		ProcessingError,
		UncoveredError,
		UnexpectedError,
		ClientError,
		retryNeeded,
		ConnectionFailed,
		KO,
		KO_OFFLINE,
		KO_NO_TARGET,
		EX,
		EX_PROTOCOL,
		EX_UNRECOVERABLE
	}
}
