namespace PelnoDor
{
    /// <summary>
    /// State of the local Git repository of a connection, as Repo.GetStatus reads it. A new one
    /// means "no repository".
    /// </summary>
    public class GitStatus
    {
        public string message = "";
        public bool initialized = false;
        public bool localContentFound = false;
        public bool originConnected = false;
        public bool gitPendingChanges = false;
        public bool branchAhead = false;
        public string headBranch = "";
        public bool headIsTracking = false;
        public string folder = "";
        public bool trackingDDL = false;
    }
}
