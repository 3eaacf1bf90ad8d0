using System;
using System.Timers;
using System.Windows.Forms;

using BravoNor;
using ZTUtilities.Logging;
using CommonUtilities;
using ZTUtilities.Queues;


namespace ZTUtilities.Utility
{
	enum LauncherInvokeType
	{
		None,
		RestartApplication,
		RestartSystem,
		PowerOff
	}


	/// <summary>
	/// Offers WindowsCE-specific utilities
	/// </summary>
	static class WinCE
	{


		// Termination coding - hides -kill <seconds> option setting regarding initial delay in terminal powering off
		private static string launcherArguments = string.Empty;

		// Momorize last launcher invocation type
		private static LauncherInvokeType lastLauncherInvocation = LauncherInvokeType.None;

		// Get last launcher invocation type
		public static LauncherInvokeType LastLauncherInvocation
		{
			get
			{
				return lastLauncherInvocation;
			}
		}

		// Unrecoverable exception causing application termination
		private static Exception unrecoverableException;

		// Public read access
		public static Exception UnrecoverableException
		{
			get
			{
				return unrecoverableException;
			}
		}


		// Public access to launcher argumnets
		public static string LauncherArguments
		{
			get
			{
				return launcherArguments;
			}
		}





		/// <summary>
		/// Reboot the CE Application but not the terminal
		/// </summary>
		/// <returns>False on fail</returns>
		public static bool RebootApplication()
		{

			try
			{

				// Invoke launcher
				InvokeLauncher(LauncherInvokeType.RestartApplication);

				// Success
				return true;
			}
			catch (Exception)
			{

				// Fail
				return false;
			}
		}

		/// <summary>
		/// Reboot a terminal
		/// </summary>
		/// <returns>False on fail</returns>
		public static bool RebootTerminal()
		{

			try
			{

				// Invoke launcher
				InvokeLauncher(LauncherInvokeType.RestartSystem);

				// Success
				return true;
			}
			catch (Exception)
			{

				// Fail
				return false;
			}
		}

		/// <summary>
		/// Power off a terminal
		/// </summary>
		/// <returns>False on fail</returns>
		public static bool PowerOffTerminal()
		{

			try
			{

				// Invoke launcher
				InvokeLauncher(LauncherInvokeType.PowerOff);

				// Success
				return true;
			}
			catch (Exception)
			{

				// Fail
				return false;
			}
		}

		/// <summary>
		/// Terminates the application
		/// </summary>
		public static void ApplicationExit()
		{
			// Clears the launcher request, so exiting after an error or on normal exit never
			// reboots or powers off.
			lastLauncherInvocation = LauncherInvokeType.None;
			Application.Exit();
		}

		/// <summary>
		/// Terminates the application due to unrecoverable exception
		/// </summary>
		public static void UnrecoverableExceptionExit(Exception ex)
		{
			// Save exception instance
			unrecoverableException = ex;
			ApplicationExit();
		}


		/// <summary>
		/// Sets the AppLauncher arguments for the requested action and terminates the application.
		/// </summary>
		/// <param name="type">The kind of launcher action to request</param>
		private static void InvokeLauncher(LauncherInvokeType type)
		{

			// Get delay
			int delay = Configuration.GetValueAsInt(SectionDef.Core, ParamDef.ApplicationLauncherAutoPowerOffDelay);

			// Memorize last invocation
			lastLauncherInvocation = type;

			// Set arguments
			switch (type)
			{
				case LauncherInvokeType.RestartApplication:
					launcherArguments = "-kill " + delay.ToString() + " -apprestart";
					break;
				case LauncherInvokeType.RestartSystem:
					launcherArguments = "-kill " + delay.ToString() + " -systemrestart";
					break;
				case LauncherInvokeType.PowerOff:
					launcherArguments = "-kill " + delay.ToString() + " -poweroff";
					break;
				default:
					launcherArguments = "-kill " + delay.ToString() + " -apprestart";
					break;
			}

			// Terminate application
			Application.Exit();
		}


	}

}
