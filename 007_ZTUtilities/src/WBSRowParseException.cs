/*
 * Thrown by SplitWBSRow when a row has too few fields.
 */
using System;

public class WBSRowParseException : Exception
{
	public WBSRowParseException(string message) : base(message)
	{
	}
}
