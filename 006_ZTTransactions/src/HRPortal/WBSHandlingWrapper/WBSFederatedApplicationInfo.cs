/*
 * Calls the remote service with no arguments and turns each returned row into an ApplicationInfo,
 * keeping only rows whose fill reports success. A failing status is passed back with its error
 * code and message but no data.
 */
namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
	using System.Collections.Generic;
	using ZTUtilities;
	using ZTUtilities.VersioningControl;
	using ZTUtilities.WebServiceHandling;
	using ZTTransactions.HRPortal.WBSHRClient;
	using ZTTransactions.HRPortal;

	class WBSFederatedApplicationInfo : WBSClientERMTotem
	{
		public WBSFederatedApplicationInfo()
			: base("usws_fwbgetfederatedapplicationinfo")
		{
		}

		public ZTWBSResponse<List<ApplicationInfo>> RunGetFederatedApplicationInfo()
		{
			ZTWBSResponse<List<string>> wbsResponse = RunERMWbs();

			if (wbsResponse.Status > StatusValues.OK)
			{
				return new ZTWBSResponse<List<ApplicationInfo>>(wbsResponse.Status, wbsResponse.ErrorCode, wbsResponse.Message);
			}

			List<ApplicationInfo> allApps = new List<ApplicationInfo>();

			ApplicationInfo item;
			foreach (string row in wbsResponse.DataContent)
			{
				// A new instance is made for each row, so a rejected row is dropped.
				item = new ApplicationInfo();

				if (item.FillFromHRPortalRow(row))
				{
					allApps.Add(item);
				} 
			}

			// Returns OK with an empty message even when every row was skipped.
			return new ZTWBSResponse<List<ApplicationInfo>>(
				StatusValues.OK, 0, string.Empty, allApps);
		}
	}
}
