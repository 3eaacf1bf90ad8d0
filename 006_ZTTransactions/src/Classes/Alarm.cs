using System;
using System.Collections.Generic;
using CommonUtilities;
using ZTTransactions.HRPortal;
using ZTUtilities;
using ZTUtilities.Logging;
using System.Diagnostics.CodeAnalysis;

namespace ZTTransactions.Classes
{
	/// <summary>
	/// Alarm data structure.
	/// </summary>
	public class Alarm: IHRPortalData
	{
		private string _activationTime = string.Empty;
		/// <summary>
		/// -1 means no relay has been set yet.
		/// </summary>
		private int _relay = -1;
		private int _duration;
		private bool _sunday;
		private bool _monday;
		private bool _tuesday;
		private bool _wednesday;
		private bool _thursday;
		private bool _friday;
		private bool _saturday;
        private bool _holiday;

		
		/// <summary>
		/// Name of the gateway server file whose rows FillFromGalnoVoRow reads.
		/// </summary>
		internal static string GalnoVoServerFileName { get { return "ALARMS.TXT"; } }
		
		/// <summary>
		/// Activation time in military format "HHmm".
		/// </summary>
		public string ActivationTime { get { return _activationTime; } internal set { _activationTime = value; } }
        
		/// <summary>
		/// Activation TimeSpan.
		/// </summary>
		public TimeSpan Time { get { return DataParser.ParseExactTimeSpan(_activationTime, "HHmm"); } }
		
		/// <summary>
		/// Affected relay number.
		/// </summary>
		public int Relay { get { return _relay; } internal set { _relay = value; } }
		
		/// <summary>
		/// Alarm duration, in milliseconds.
		/// </summary>
		public int Duration { get { return _duration; } internal set { _duration = value; } }
		
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Sunday { get { return _sunday; } internal set { _sunday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Monday { get { return _monday; } internal set { _monday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Tuesday { get { return _tuesday; } internal set { _tuesday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Wednesday { get { return _wednesday; } internal set { _wednesday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Thursday { get { return _thursday; } internal set { _thursday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Friday { get { return _friday; } internal set { _friday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Saturday { get { return _saturday; } internal set { _saturday = value; } }
		/// <summary>
		/// Indicates if alarm applies on the specified day.
		/// </summary>
		public bool Holiday { get { return _holiday; } internal set { _holiday = value; } }

		/// <summary>
		/// Array of days where this alarms applies.
		/// </summary>
		public DayOfWeek[] ActivationDays
		{
			get
			{
				
				// Days are listed Monday first and Sunday last, whatever order the DayOfWeek
				// values have. Holiday is not a weekday, so it is never included.
				List<DayOfWeek> ActivationDays =
					new List<DayOfWeek>();
				
				if (Monday)
					ActivationDays.Add(DayOfWeek.Monday);
				if (Tuesday)
					ActivationDays.Add(DayOfWeek.Tuesday);
				if (Wednesday)
					ActivationDays.Add(DayOfWeek.Wednesday);
				if (Thursday)
					ActivationDays.Add(DayOfWeek.Thursday);
				if (Friday)
					ActivationDays.Add(DayOfWeek.Friday);
				if (Saturday)
					ActivationDays.Add(DayOfWeek.Saturday);
				if (Sunday)
					ActivationDays.Add(DayOfWeek.Sunday);
				
				return ActivationDays.ToArray();
			}
		}
		
		/// <summary>
		/// Populates the Alarm data structure with data from a GalnoVo ALARMS.TXT row.
		/// </summary>
		/// <param name="receivedStringData">A string composed with data from a GalnoVo ALARMS.TXT row.</param>
		internal void FillFromGalnoVoRow(string receivedStringData)
		{
			try
			{
				// Expected row: time,relay,duration,dayflags. A missing field or a value that is
				// not a number is handed to ExceptionManager. Fields read before the fault keep
				// their new values.
				string[] values = receivedStringData.Split(',');
				
				// Pads a short time such as "730" to "0730" so that the "HHmm" parse works.
				_activationTime = values[0].PadLeft(4, '0');
				_relay = int.Parse(values[1]);
				_duration = int.Parse(values[2]);
				_sunday = this.GetDayOfWeekValue(DayOfWeek.Sunday, values[3]);
				_monday = this.GetDayOfWeekValue(DayOfWeek.Monday, values[3]);
				_tuesday = this.GetDayOfWeekValue(DayOfWeek.Tuesday, values[3]);
				_wednesday = this.GetDayOfWeekValue(DayOfWeek.Wednesday, values[3]);
				_thursday = this.GetDayOfWeekValue(DayOfWeek.Thursday, values[3]);
				_friday = this.GetDayOfWeekValue(DayOfWeek.Friday, values[3]);
				_saturday = this.GetDayOfWeekValue(DayOfWeek.Saturday, values[3]);
				// Gateway rows carry no holiday flag.
				_holiday = false;
			}
			catch (Exception ex)
			{
				ExceptionManager.ManageClassException(ex, "Error parsing GalnoVo Alarms");
			}
		}
		
		/// <summary>
		/// The flag string is indexed by the DayOfWeek value, so position 0 is Sunday. For example
		/// "0111110" sets Monday to Friday. A short string counts the missing days as off.
		/// </summary>
		private bool GetDayOfWeekValue(DayOfWeek day, string weekValues)
		{
			char value = '0';
			int dayValue = (int)day;
			if (dayValue < weekValues.Length)
				value = weekValues[dayValue];
			
			return value == '1';
		}

		public void FillFromHRPortalRow(string row)
		{
            // Portal rows have relay and duration in the opposite order from gateway rows. Field 0
            // is not read. A flag counts as set only when it is exactly "S".
            string[] data = Global.SplitWBSRow(row, 12);

			_activationTime = data[1].PadLeft(4, '0');
			_duration = int.Parse(data[2]);
			_relay = int.Parse(data[3]);
			_monday = data[4] == "S";
			_tuesday = data[5] == "S";
			_wednesday = data[6] == "S";
			_thursday = data[7] == "S";
			_friday = data[8] == "S";
			_saturday = data[9] == "S";
			_sunday = data[10] == "S";
            _holiday = data[11] == "S";
		}
	}
}
