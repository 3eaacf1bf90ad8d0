namespace CommonUtilities.OS
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Diagnostics;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;

	internal static class SysTime
	{
		#region NativeMethods

		// http://msdn2.microsoft.com/es-es/library/ms724936(vs.85).aspx
		[DllImport("coredll.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
		static extern bool SetUTCTime(ref SYSTEMTIME sysTime);

		// http://msdn2.microsoft.com/es-es/library/ms724942(vs.85).aspx
		[DllImport("coredll.dll", SetLastError = true)]
		static extern bool SetLocalTime(ref SYSTEMTIME sysTime);

		[DllImport("coredll.dll", SetLastError = true)]
		static extern bool SetTimeZoneInformation([In] ref TIME_ZONE_INFORMATION lpTimeZoneInformation);

		[DllImport("coredll.dll", CharSet=CharSet.Auto, SetLastError=true)]
		static extern Int32 GetTimeZoneInformation(
		out TIME_ZONE_INFORMATION lpTimeZoneInformation);

		#endregion

		#region Definitions

		// Delegado de SystemTimeChanged
		public delegate void SystemTimeChanged(
			Int32 diff_secs,
			Int32 rtt_msec);

		// Evento de cambio de hora del sistema
		public static event SystemTimeChanged SystemTimeChangedEvent;

		// http://msdn.microsoft.com/en-us/library/ms724950.aspx
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SYSTEMTIME
		{
			public UInt16 Year;
			public UInt16 Month;
			public UInt16 DayOfWeek;
			public UInt16 Day;
			public UInt16 Hour;
			public UInt16 Minute;
			public UInt16 Second;
			public UInt16 Millisecond;
		} // End of "SYSTEMTIME"

		// http://msdn.microsoft.com/en-us/library/ms725481.aspx
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct TIME_ZONE_INFORMATION
		{
			public int Bias;
			[MarshalAs(
				UnmanagedType.ByValTStr,
				SizeConst = 32)]
			public string StandardName;
			public SYSTEMTIME StandardDate;
			public int StandardBias;
			[MarshalAs(
				UnmanagedType.ByValTStr,
				SizeConst = 32)]
			public string DaylightName;
			public SYSTEMTIME DaylightDate;
			public int DaylightBias;
		}// End of "TIME_ZONE_INFORMATION"

		// http://msdn.microsoft.com/en-us/library/ms902154.aspx
		[StructLayout(LayoutKind.Sequential)]
		private struct TIME_ZONE_BIAS
		{
			public Int32 Bias;
			public Int32 StandardBias;
			public Int32 DaylightBias;
			public SYSTEMTIME StandardDate;
			public SYSTEMTIME DaylightDate;
		}// End of "TIME_ZONE_BIAS"

		private class TimeZoneInfo
		{
			Int32 _id = 0;
			String _display = String.Empty;
			String _dlt = String.Empty;
			String _std = String.Empty;
			TIME_ZONE_BIAS _tzi;

			public Int32 Id
			{
				get { return _id; }
			}

			public String Display
			{
				get { return _display; }
			}

			public TIME_ZONE_INFORMATION Tzi
			{
				get
				{
					return new TIME_ZONE_INFORMATION
					{
						Bias = _tzi.Bias,
						DaylightBias = _tzi.DaylightBias,
						DaylightDate = _tzi.DaylightDate,
						StandardBias = _tzi.StandardBias,
						StandardDate = _tzi.StandardDate,
						DaylightName = _dlt,
						StandardName = _std
					};
				}
			}

			private void SetTimeZoneInformation(Byte[] tztArray)
			{
				int sizeOfTZ = Marshal.SizeOf(typeof(TIME_ZONE_BIAS));
				IntPtr tztMemory = Marshal.AllocHGlobal(sizeOfTZ);
				Marshal.Copy(tztArray, 0, tztMemory, sizeOfTZ);
				_tzi = (TIME_ZONE_BIAS)Marshal.PtrToStructure(tztMemory, typeof(TIME_ZONE_BIAS));
				Marshal.FreeHGlobal(tztMemory);
			}

			public TimeZoneInfo(
				Int32 id,
				String display,
				String dlt,
				String std,
				Byte[] timeInfoBiasArray)
			{
				_id = id;
				_display = display;
				_dlt = dlt;
				_std = std;

				SetTimeZoneInformation(timeInfoBiasArray);
			}

			public override string ToString()
			{
				return (_id + " - " + _display);
			}
		}// End of class "TimeZoneInfo"

		#endregion

		#region ClassRegion

		// http://msdn.microsoft.com/en-us/library/ms725481.aspx
		// http://msdn.microsoft.com/en-us/library/ms912105.aspx
		public static bool SetTimeZone(String timeZoneToSet)
		{
			if (tzInfoList == null)
				UploadList();
			TIME_ZONE_INFORMATION tzi = tzInfoList.First(tzi_ =>
				(tzi_.Display == timeZoneToSet)).Tzi;
			bool fOK = SetTimeZoneInformation(ref tzi);
			CultureInfo.CurrentCulture.ClearCachedData();

			return fOK;
		}

		// http://msdn.microsoft.com/en-us/library/ms725481.aspx
		// http://msdn.microsoft.com/en-us/library/ms912105.aspx
		public static String GetCurrentTimeZone()
		{
			TIME_ZONE_INFORMATION tzi;
			if (tzInfoList == null)
				UploadList();
			GetTimeZoneInformation(out tzi);

			return tzInfoList.First(tzi_ =>
				(tzi_.Tzi.StandardName == tzi.StandardName)).Display;
		}

		// http://msdn.microsoft.com/en-us/library/ms725481.aspx
		// http://msdn.microsoft.com/en-us/library/ms912105.aspx
		static void UploadList()
		{
			List<TimeZoneInfo> tzInfoList_ = new List<TimeZoneInfo>();

			RegistryKey key = Registry.LocalMachine.OpenSubKey("Time Zones");
			var subkeyNames = key.GetSubKeyNames();

			foreach (String k in subkeyNames)
			{
				RegistryKey subKey = key.OpenSubKey(k);
				Int32 id = Int32.Parse(subKey.GetValue("ID").ToString());
				String name = subKey.GetValue("Display").ToString();
				String dlt = subKey.GetValue("Dlt").ToString();
				String std = subKey.GetValue("Std").ToString();
				Byte[] timeInfo = (Byte[])subKey.GetValue("TZI");

				TimeZoneInfo tzi = new TimeZoneInfo(id, name, dlt, std, timeInfo);

				tzInfoList_.Add(tzi);
				subKey.Close();
			}
			key.Close();

			tzInfoList = tzInfoList_.OrderByDescending(t => t.Tzi.Bias).ToList();
		}
		
		private const String DST_KEY =
			"SOFTWARE\\Microsoft\\Clock";

		// http://msdn.microsoft.com/en-us/library/d20hbwh2.aspx
		// http://msdn.microsoft.com/en-us/library/ms912105.aspx
		public static Boolean UpdateSystemTime(
				Int32 rtt_msec,
				DateTime time)
		{
			return UpdateSystemTime(rtt_msec, time, 0, true);
		}

		// http://msdn.microsoft.com/en-us/library/d20hbwh2.aspx
		// http://msdn.microsoft.com/en-us/library/ms912105.aspx
		public static Boolean UpdateSystemTime(
				Int32 rtt_msec,
				DateTime time,
				Int32 timeZoneBiasGMT)
		{
			return UpdateSystemTime(rtt_msec, time, timeZoneBiasGMT, false);
		}

		// http://msdn.microsoft.com/en-us/library/d20hbwh2.aspx
		// http://msdn.microsoft.com/en-us/library/ms912105.aspx
		public static Boolean UpdateSystemTime(
				Int32 rtt_msec,
				DateTime time_req,
				Int32 timeZoneBiasGMT,
				Boolean setLocalTime)
		{
			DateTime reception_time = time_req.AddSeconds(Math.Round(rtt_msec / 2000.0));
			DateTime current_time = DateTime.Now;

			// If time is UTC, local time must be converted to UTC
			DateTime time_to_compare = reception_time;
			if (!setLocalTime)
			{
				current_time = current_time.ToUniversalTime();
				time_to_compare = time_to_compare.AddMinutes(-timeZoneBiasGMT);
			}

			TimeSpan timeDiff = time_to_compare - current_time;
			Int32 secsDiff = (Int32)Math.Round(timeDiff.TotalSeconds);

#if DEBUG
			Debug.Print("Hora recepción: " + reception_time.ToString());
			Debug.Print("Delta de tiempo: " + secsDiff + " segundos");
#endif

			// It is given a deviation margin of the delay
			// for counter-prevention of network measure failure
			if (Math.Abs(secsDiff) >= (5 + (Int32)Math.Round(rtt_msec / 1000.0)))
			{
				// El tiempo a establecer se convierte siempre en UTC ya que la función que establece
				// la hora en el sistema automáticamente lo convierte según la zona horaria configurada
				reception_time = reception_time.AddMinutes(-timeZoneBiasGMT);

				SYSTEMTIME sysTime = new SYSTEMTIME();
				sysTime.Year = (UInt16)reception_time.Year;
				sysTime.Month = (UInt16)reception_time.Month;
				sysTime.Day = (UInt16)reception_time.Day;
				sysTime.Hour = (UInt16)reception_time.Hour;
				sysTime.Minute = (UInt16)reception_time.Minute;
				sysTime.Second = (UInt16)reception_time.Second;
				sysTime.Millisecond = (UInt16)reception_time.Millisecond;

				Boolean res = false;
				if (setLocalTime)
					res = SetLocalTime(ref sysTime);
				else
					res = SetUTCTime(ref sysTime);

				if (res && (SystemTimeChangedEvent != null))
				{
					SystemTimeChangedEvent(secsDiff, rtt_msec);
				}

				return res;
			}
			else
				return false;
		}// End of "UpdateSystemTime"

		public static List<String> TimeZones
		{
			get
			{
				if (tzInfoList == null)
					UploadList();

				return (tzInfoList.Select(tzi => tzi.Display).ToList());
			}
		}

		static List<TimeZoneInfo> tzInfoList;

		public static Boolean AutoDST
		{
			get
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DST_KEY))
					return (key.GetValue("AutoDST").ToString() == "1");
			}
			set
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DST_KEY, true))
					key.SetValue("AutoDST", (value ? 1 : 0));
			}
		}

		#endregion
	} // End of "CommonUtilities.OS.SysTime" class
}
