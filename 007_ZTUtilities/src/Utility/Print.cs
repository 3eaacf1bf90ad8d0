using System;
using System.Linq;
using System.Text;
using BravoNor;
using CommonUtilities;
using ZTUtilities.Logging;
using System.IO;
using CommonUtilities.BSP;
using CommonUtilities;
using CommonUtilities.Localization;

using ZTUtilities.VersioningControl;
using CommonUtilities.ExtensionMethods;



namespace ZTUtilities.Utility
{
	/// <summary>
	/// Handles printing of values relative to the terminal and/or a transation
	/// </summary>
	class Print
	{

		/// <summary>
		/// Default comment char
		/// </summary>
		private const string COMMENT_CHAR = "#";

		/// <summary>
		/// Printing template content
		/// </summary>
		private string _templateContent;


		/// <summary>
		/// Class ctor, loads the printing template file the indicated template name
		/// </summary>
		/// <param name="templateFile">The template file to load</param>
		public Print(string templateFile)
		{

			// Lines starting with "#" are dropped. A missing file leaves the content null, which
			// makes later replaces and prints do nothing.
			string fileName = Path.Combine(CommonUtilities.ConstantValues.Cvd.DIR_DEV_TEMPLATES, templateFile);

			// Check file existence
			if (!File.Exists(fileName))
			{
				LogWriter.WriteLogEntry("Print template " + templateFile + " not found", LogLevel.Error);
				return;
			}

			// Parse template file and load into data members
			using (StreamReader sr = new StreamReader(fileName))
			{
				while (!sr.EndOfStream)
				{
					string line = sr.ReadLine();

					// Only line not starting with comment char are appended
					if (!line.StartsWith(COMMENT_CHAR))
					{
						_templateContent += line + Environment.NewLine;
					}

				}
			}

			// Finally format UTF16 unicode characters contained in template
			_templateContent = ZTStandardFormat.FormatUT16Codes(_templateContent);
		}


		/// <summary>
		/// Replaces a values in the template that currently loaded
		/// </summary>
		/// <param name="pattern">The pattern sequence to replace</param>
		/// <param name="replacement">The replacemenet sequence</param>
		protected void ReplaceInTemplate(string pattern, string replacement)
		{
			if (_templateContent == null)
			{
				return;
			}

			_templateContent = _templateContent.Replace(pattern, replacement);
		}

		protected void ExecutePrint(int number_of_copies)
		{
			Port serial_port = (Port)Configuration.GetValueAsEnum(SectionDef.Devices, ParamDef.SerialPrinterPort, typeof(Port));
			ExecutePrint(serial_port, number_of_copies);
		}
		

		/// <summary>
		/// Outputs the current setted template
		/// </summary>
		/// <param name="serial_port">The serial port to which output the template</param>
		/// <param name="number_of_copies">The number of copies to output</param>
		protected void ExecutePrint(Port serial_port, int number_of_copies)
		{
			// Check template presence
			if (string.IsNullOrEmpty(_templateContent))
			{
				return;
			}

			// Check serial port validity
			if (serial_port == Port.None)
			{
				return;
			}

			// Create output stream
			StringBuilder outputBuffer = new StringBuilder();

			// Append for number of copies
			for (int i = 0; i < number_of_copies; i++)
			{
				// The copies are sent one after another in a single write; zero or a negative
				// count sends an empty string.
				outputBuffer.Append(_templateContent);
			}

			// Instantiate serial port object
			SerialPortCOM serialPort = new SerialPortCOM(serial_port);

			// Write to output
			serialPort.SendText(outputBuffer.ToString());
		}
	}
}
