using System;
using BravoNor;
using CommonUtilities;
using ZTUtilities.Logging;
using System.Text.RegularExpressions;
using CommonUtilities.BSP;
using CommonUtilities;
using CommonUtilities.Localization;

using ZTUtilities.VersioningControl;
using CommonUtilities.ExtensionMethods;



namespace ZTUtilities.Utility
{
	// Exposes static format utilities for templates
	class ZTStandardFormat
	{
		// DYNAMIC DATE TIME
		public static string FormatDateTime(string dataFormat, DateTime dateTime)
		{

			// Initialize
			string output = dataFormat;

			// Day
			output = output.Replace("$day$", dateTime.ToString("dd"));

			// Month
			output = output.Replace("$month$", dateTime.ToString("MM"));

			// Century Year
			output = output.Replace("$centuryyear$", dateTime.ToString("yyyy"));

			// Year
			output = output.Replace("$year$", dateTime.ToString("yy"));

			// Hour
			output = output.Replace("$hour$", dateTime.ToString("HH"));

			// Minute
			output = output.Replace("$minute$", dateTime.ToString("mm"));

			// Second
			output = output.Replace("$second$", dateTime.ToString("ss"));

			// Time zone
			output = output.Replace("$timezone$", dateTime.ToString("zzz"));

			// DateTime format like => $customdatetime: <format string> literaly supported
			Regex regEx = new Regex(@"\$customdatetime:(?<format>.*?)\$");
			Match m = regEx.Match(output);
			if (m.Success)
			{
				// The format of the first match is applied to every $customdatetime:...$
				// occurrence. It runs after the fixed tokens, so those tokens inside a custom
				// format are already replaced.
				output = regEx.Replace(output, dateTime.ToString(m.Groups["format"].Value));
			}

			return output;
		}

		// UTF16 format
		public static string FormatUT16Codes(string format)
		{
			// Initialize
			string output = format;

			// Look for utf16 codes between curly braces
			Regex utf16Regex = new Regex(@"\{(?<utf16>\d+)\}");
			Match m = utf16Regex.Match(output);
			while (m.Success)
			{
				// Replace with unicode character
				output = output.Replace(m.Value, ((char)int.Parse(m.Groups["utf16"].Value)).ToString());

				// Search next
				m = m.NextMatch();
			}

			return output;
		}

		// format output
		public static string FormatCommonData(string format)
		{

			// Initialize
			string output = format;

			// Terminal id
			output = output.Replace("$termid$", Configuration.GetValue(SectionDef.HRMASTERDB, ParamDef.IDSTATION));

			// Terminal name
			output = output.Replace("$termname$", Configuration.GetValue(SectionDef.TransactionsManager, ParamDef.TerminalName));

			// Replace mac address
			output = output.Replace("$mac$", BspId.GetMacAddress());

			// Terminal ip
			output = output.Replace("$localip$", CommonUtilities.NetworkInterfacesInfo.GetIpAddress());

			// Terminal version
			output = output.Replace("$version$", AssemblyInformation.MainApplicationVersion);

			// Terminal app name
			output = output.Replace("$applicationname$", AssemblyInformation.MainApplicationName);

			//BSP
			output = output.Replace("$bsp$", BspVersion.Version); 
			
			// Terminal progressive number
			output = output.Replace("$idsystem$", ZTStringFiller.FillData(Configuration.GetValue(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM), Configuration.GetValueAsInt(SectionDef.HRMASTERDB, ParamDef.QTACHRSYST), false));

			//model
			output = output.Replace("$model$", BspId.GetTerminalModel());


			return output;
		}

		/// <summary>
		/// Get the format output using the current dateTime
		/// </summary>
		/// <param name="dataFormat">The data format</param>
		/// <returns>The formatted output</returns>
		public static string FormatAll(string dataFormat)
		{
			return FormatAll(dataFormat, DateTime.Now);
		}

		/// <summary>
		/// Get the format output giving the dateTime
		/// </summary>
		/// <param name="dataFormat">The data format</param>
		/// <param name="dateTime">The date to apply to getdate methods</param>
		/// <returns>The formatted output</returns>
		public static string FormatAll(string dataFormat, DateTime dateTime)
		{

			// Initialize
			string output = dataFormat;

			// Replace dynamic Date/Time
			output = FormatDateTime(dataFormat, dateTime);

			// Replace UTF terminated
			output = FormatUT16Codes(output);

			// Replace Common
			output = FormatCommonData(output);

			// Done
			return output;
		}

		/// <summary>
		/// Get the format with extra and dateTime
		/// </summary>
		/// <param name="dataFormat">The data format</param>
		/// <param name="dateTime">The date to apply to getdate methods</param>
		/// <param name="Extra">Extra value replacing the $extra$ placeholder</param>
		/// <returns>The formatted output</returns>
		public static string FormatAll(string dataFormat, DateTime dateTime, string Extra)
		{
			// $extra$ is replaced last, so its value is never parsed for other tokens.
			return FormatAll(dataFormat, dateTime).Replace("$extra$", Extra);

		}
	}
}
