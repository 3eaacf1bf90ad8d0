/*
 * Splits a WBS response record on '|' into exactly the expected field count: too few fields throw
 * WBSRowParseException, too many log a warning.
 */
using System;
using System.Linq;
using BravoNor;
using ZTUtilities.Logging;

internal static class Global
{
	// Record separator for WBS responses
	public const char RecordSeparator = '\n';

	// Fields separator in records for WBS responses
	public const char FieldSeparator = '|';

	public static string[] SplitWBSRow(string row, int expectedFieldsLength)
	{
		var fields = row.Split(FieldSeparator);
		if (fields.Length < expectedFieldsLength)
		{
			throw new WBSRowParseException("WBS row fields are less than expected: " + row);
		}

		if (fields.Length > expectedFieldsLength)
		{
			LogWriter.WriteLogEntry("WBS row fields are more than expected: " + row, LogLevel.Warning);
		}

		// Surplus fields are dropped: "a|b|c" expecting 2 gives {"a","b"}.
		return fields.Take(expectedFieldsLength).ToArray();
	}
}
