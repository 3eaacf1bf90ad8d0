namespace ZTUtilities.VersioningControl
{
	// App type
	enum WebApp
	{
		/// <summary>
		/// Each three-letter name is the code of a back-office web application.
		/// </summary>
		HRW, // Work
		GAW, // Attendances
		GTL, // Shifts
		PAY, // Pay slip
		HRM, // Master Data
		TM3,
		HSP, // Sportello Aziendale
		HUT, // Utente
		HR1, // EventReader
		ERM, // EduRMast
		TM2,
		BDW, // BID Web
		DWH, // Data Web Handler
		HM3, // HR Mobile 3 
		HTR, // HRTrans
		HRC, // HR Cartellino
		F24, // F24
		AGO, // Agora timbrature on web
		HCF, // HR Calcolo Fisso (TMFix)
		RootPortal
	}
}
