using System;
using System.Collections.Generic;
using System.Threading;
using BravoNor;
using ZTUtilities.Logging;
using ZTUtilities.ThreadManager;

namespace ZTUtilities.Crontab
{
	/// <summary>
	/// A static class that provides concrete Cron services.
	/// </summary>
	/// <remarks>
	/// Exposes method to define a list of cronjob objects that will be executed periodically.
	/// All jobs are launched by executing the DoCrontab() method in a dedicated thread.
	/// </remarks>
	class Crontab
	{

		// List of executing jobs
		private static List<Cronjob> cronJobs;

		// Thread used by the Cron
		private static ZTThread crontabThread;

		public static void Start()
		{
			if (crontabThread == null)
			{
				// Start thread
				crontabThread = new ZTThread(DoCrontab, ThreadPriority.BelowNormal, "CRONTAB");
			}

			// The list exists before the thread starts, since DoCrontab locks it.
			if (cronJobs == null)
			{
				cronJobs = new List<Cronjob>();
			}

			// Calling Start a second time reuses the same ZTThread, whose Start then throws.
			crontabThread.Start();
		}

		public static void Stop()
		{
			ClearJobs();
			if(crontabThread != null) {
				crontabThread.Stop();
			}
		}

		public static void AddJob(Cronjob job)
		{
			if (cronJobs == null)
			{
				cronJobs = new List<Cronjob>();
			}
			lock (cronJobs)
			{
				cronJobs.Add(job);
			}
		}

		public static void ClearJobs()
		{
			if (cronJobs != null)
			{
				lock (cronJobs)
				{
					cronJobs.Clear();
				}
			}
		}

		public static void RemoveJobType(int jobType)
		{
			if (cronJobs != null)
			{
				lock (cronJobs)
				{
					cronJobs.RemoveAll(cj => cj.JobType == jobType);
				}
			}
		}


		// DO CRONTAB WORK

		private static void DoCrontab()
		{

			// Explicit copy list for iteration in order to avoid concurrent modification
			List<Cronjob> iterationList = new List<Cronjob>();
			// Throws if no job was ever added and Start has not yet created the list.
			lock (cronJobs)
			{
				iterationList.AddRange(cronJobs);
			}

			// Jobs run one after another on the crontab thread, so a slow job delays the rest of
			// the checks in that minute.
			foreach (Cronjob job in iterationList)
			{
				if (job.CheckExecutionTime(DateTime.Now))
				{
					job.ExecuteJob();
				}
			}
		}
	}
}
