namespace CommonUtilities.RAS
{
	#region Using Directives


	#endregion

    public enum RasResult
    {
        Success = 0,
        /// <summary>
        /// Later values are implicit, so inserting a member here renumbers everything after it.
        /// </summary>
        InvalidState,
        CannotOpenProfile,
        CannotWriteProfile,
        CannotDeleteProfile,
        CannotRenameProfile,
        AlreadyDisconnecting,
        NoConnection,
        DialAlreadyInProgress,
        Disconnection,
        Unknown,

        // after this point, result is only received through OnConnect and not via RasGetConnectionStatus()
        Connected,
        Disconnected
    }
}
