/*
 * Ties one server name to a local Git working folder and runs LibGit2Sharp operations on it.
 * GetGitRepo opens the repository once and caches it. The branch, commit, status and sync methods
 * call it first and return false, "", 0 or an empty list when the folder is not a valid
 * repository. Credentials come from the Git credential store through ReadCredentials or
 * SaveCredentials and sit in private fields that the pull, push and clone callbacks read, so one
 * of those must run before syncing. GetStatus combines the other checks into flags and a message,
 * while ChangeLocalRepo and DeleteLocalRepo drop the cached handle so the next call reopens at the
 * current path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Alm.Authentication;
using LibGit2Sharp;

namespace PelnoDor
{
    public class Repo
    {
        /// <summary>
        /// Key used by Repositories.FindRepo, and passed to Utils.GetAccountFromServer to name the
        /// default folder.
        /// </summary>
        public string Server { get; set; } // server
        public string LocalRepo { get; set; } // path

        /// <summary>
        /// Copied into GitStatus.trackingDDL by GetStatus and not read anywhere else in this class.
        /// </summary>
        public bool TrackingDDL { get; set; } // Is the repo following ddl.sql and pkg.sql style of DDL ?

        /// <summary>
        /// Private fields are not serialized by System.Text.Json, so only Server, LocalRepo and
        /// TrackingDDL reach repositories.json; an empty username means credentials have not been
        /// loaded yet.
        /// </summary>
        private string gitUsername = ""; // Git connection
        private string gitPassword = ""; // Git connection
        /// <summary>
        /// Opened lazily by GetGitRepo and disposed by ChangeLocalRepo and DeleteLocalRepo.
        /// </summary>
        private LibGit2Sharp.Repository gitRepo;

        // if local repo is blank, build it using local folder/Server name
        public void GetLocalRepoFolder()
        {
            // The default is Repositories\<account> inside the user's documents folder, with the
            // account part taken from Utils.GetAccountFromServer(Server); a non-blank LocalRepo is
            // kept as is.
            if (string.IsNullOrWhiteSpace(LocalRepo))
            {
                var myDocPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                string serverAccount = Utils.GetAccountFromServer(Server);
                LocalRepo = Path.Combine(myDocPath, "Repositories", serverAccount);
            }
            // Runs in both cases, so after this call LocalRepo exists as a directory unless
            // creation throws.
            if (!Directory.Exists(LocalRepo))
            {
                Directory.CreateDirectory(LocalRepo);
            }
        }

        public bool ReadCredentials(string remoteRepo)
        {
            // Once a username is cached, no lookup runs again until ChangeLocalRepo clears it.
            if (!string.IsNullOrWhiteSpace(gitUsername)) return true; // already read

            Uri _uri = new Uri(remoteRepo);
            string Host = _uri.Scheme + "://" + _uri.Host;

            BasicAuthentication basic = new BasicAuthentication(new SecretStore("git"));
            Credential cred = basic.GetCredentials(new TargetUri(Host));
            if (cred == null || string.IsNullOrWhiteSpace(cred.Username) || string.IsNullOrWhiteSpace(cred.Password))
            {
                // try organization level
                Host = _uri.Scheme + "://" + _uri.Host + "/" + _uri.Segments[1];
                basic = new BasicAuthentication(new SecretStore("org"));
                cred = basic.GetCredentials(new TargetUri(Host));

                // Both lookups need a non-empty username and password; anything less returns false
                // and leaves the fields empty.
                if (cred == null || string.IsNullOrWhiteSpace(cred.Username) || string.IsNullOrWhiteSpace(cred.Password)) return false;
            }
            gitUsername = cred.Username;
            gitPassword = cred.Password;
            return true;
        }

        /// <summary>
        /// Stores only at the organization-level target in the "org" store, where ReadCredentials
        /// looks second, and caches the pair only if storing did not throw. URI parsing sits
        /// outside the try, so a bad URL throws to the caller.
        /// </summary>
        public void SaveCredentials(string remoteRepo, string username, string password)
        {
            Uri _uri = new Uri(remoteRepo);
            string Host = _uri.Scheme + "://" + _uri.Host + "/" + _uri.Segments[1];

            try
            {
                BasicAuthentication basic = new BasicAuthentication(new SecretStore("org"));
                Credential cred = new Credential(username, password);
                basic.SetCredentials(new TargetUri(Host), cred);
                gitUsername = cred.Username;
                gitPassword = cred.Password;
            }
            catch (Exception e1)
            {
                // do nothing
            }
        }

        public GitStatus GetStatus()
        {


            GitStatus status = new GitStatus();

            // Returns with every flag at its default when the folder is missing.
            if (!Directory.Exists(LocalRepo))
            {
                status.message = "Local Git Repository does not exist.";
                return status;
            }

            // The remaining checks run even when no repository is found, and each helper then
            // reports its neutral value.
            if (LibGit2Sharp.Repository.IsValid(LocalRepo))
            {
                status.initialized = true;
                status.message = "Local Git found. ";
            }
            else
            {
                status.message = "No local Git found. ";
            }


            if (Utils.SearchForFilePattern(new DirectoryInfo(LocalRepo), "*.sql"))
            {
                status.localContentFound = true;
                status.message += "SQL content found in local Git. ";
            }
            else
            {
                status.message += "No SQL content found.";
            }

            var remoteRepo = GetRemoteRepo();
            if (!string.IsNullOrWhiteSpace(remoteRepo))
            {
                status.originConnected = true;
                status.message += "Git Origin connected. ";
            }
            else
            {
                status.message += "No Git Origin connected. ";
            }

            // HasUncommittedChanges also stages every change when the tree is dirty, so reading
            // the status has that side effect.
            bool pendingChanges = this.HasUncommittedChanges();

            if (pendingChanges)
            {
                status.gitPendingChanges = true;
                status.message += "Pending changes found. ";
            }
            else
            {
                status.gitPendingChanges = false;
                status.message += "No pending changes. ";
            }

            // A count of 1 appends "Local branch ahead of origin by 1 commit." and 3 gives "...by
            // 3 commits." on a new line; no text is added when the branch is not ahead.
            var count = this.BranchAhead();

            if (count > 0)
            {
                status.branchAhead = true;
                string plural = " commits. ";
                if (count == 1) plural = " commit. ";
                status.message += System.Environment.NewLine + "Local branch ahead of origin by " + count.ToString() + plural;
            }
            else
            {
                status.branchAhead = false;
            }

            status.headBranch = GetBranch();

            status.headIsTracking = IsBranchTracking();

            status.folder = this.LocalRepo;
            status.trackingDDL = this.TrackingDDL;

            return status;
        }

        /// <summary>
        /// Points origin at url, adding it when absent, and ignores errors in that step. It then
        /// makes the current branch track the same-named branch on origin, returning false when
        /// that update throws or no repository opens.
        /// </summary>
        public bool AddRemoteRepo(string url)
        {
            if (!GetGitRepo())
            {
                return false;
            }

            try
            {
                // An origin already recorded is pointed at the given URL.
                if (gitRepo.Network.Remotes["origin"] != null)
                    gitRepo.Network.Remotes.Update("origin", r => r.Url = url);
                else
                    gitRepo.Network.Remotes.Add("origin", url);
            }
            catch (Exception e1)
            {
                // do nothing
            }
            try
            {
                // UpstreamBranch is the head's own canonical name, so refs/heads/main tracks
                // origin's refs/heads/main; BranchAhead and IsBranchTracking read this tracking,
                // and the push of Head relies on it.
                gitRepo.Branches.Update(gitRepo.Head, b => {
                        b.Remote = "origin";
                        b.UpstreamBranch = gitRepo.Head.CanonicalName;
                   });

            }
            catch (Exception e1)
            {
                return false;
            }

            return true;
        }

        public string GetBranch()
        {
            if (!GetGitRepo())
                return "";

            // FriendlyName is the short name, such as "main" rather than "refs/heads/main".
            string branch = gitRepo.Head.FriendlyName;

            return branch;
        }

        public bool IsBranchTracking()
        {
            if (!GetGitRepo())
                return false;
            return gitRepo.Head.IsTracking;
        }

        public bool Switch(string branchName)
        {
            if (!GetGitRepo())
                return false;
            
            try
            {
                // Any exception from the checkout, such as an unknown name, gives false.
                Commands.Checkout(gitRepo, branchName);
            }
            catch(Exception e1)
            {
                return false;
            }

            return true;

        }

        public bool CreateBranch(string branchName)
        {
            if (!GetGitRepo())
                return false;
            try
            {
                // Creates the branch at the current HEAD without checking it out; a duplicate name
                // throws and returns false.
                gitRepo.CreateBranch(branchName);
            }
            catch (Exception e1)
            {
                return false;
            }
            return true;
        }

        public bool DeleteBranch(string branchName)
        {
            if (!GetGitRepo())
                return false;
            try
            {
                gitRepo.Branches.Remove(branchName);
            }
            catch (Exception e1)
            {
                return false;
            }

            return true;

        }
        public List<string> GetListOfBranches()
        {
            var myList = new List<string>();

            if (!GetGitRepo())
                return myList;

            foreach (var branch in gitRepo.Branches)
            {
                // Names starting with "origin/" are origin's remote-tracking branches and are left
                // out, so "origin/main" is skipped while "main" and branches of any other remote
                // are listed.
                if (branch.FriendlyName.StartsWith("origin/"))
                {

                }
                else
                {
                    myList.Add(branch.FriendlyName);
                }
            }
            return myList;
        }   

        public bool Initialize(string username)
        {

            // An existing repository counts as success and nothing is written.
            if (GetGitRepo()) // already initialized
            {
                return true;
            }

            try
            {
                LibGit2Sharp.Repository.Init(this.LocalRepo);
                File.WriteAllText(Path.Combine(this.LocalRepo, "README.md"), "Repository for server " + this.Server);
                // Called for its staging side effect, so README.md is staged before the first
                // commit.
                this.HasUncommittedChanges();

                this.Commit("First commit", username);
            }
            catch (Exception e1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pulls, then pushes the current branch with the cached credentials, which stay empty
        /// unless ReadCredentials or SaveCredentials ran first. A failed pull is ignored and the
        /// push still runs; only a push failure or a missing repository returns false.
        /// </summary>
        public bool SyncToRemote()
        {
            if (!GetGitRepo())
            {
                return false;
            }

            try
            {
                DateTimeOffset currentDate = new DateTimeOffset(DateTime.Now);
                // Any merge commit the pull creates is signed with the operating-system user name
                // as both name and email.
                var signature = new Signature(Environment.UserName, Environment.UserName, currentDate);

                var pullOptions = new PullOptions();
                pullOptions.FetchOptions = new FetchOptions();
                pullOptions.FetchOptions.CredentialsProvider = (_url, _user, _cred) =>
                {
                    return new UsernamePasswordCredentials { Username = this.gitUsername, Password = this.gitPassword };
                };
                Commands.Pull(gitRepo, signature, pullOptions);
            }
            catch (Exception e1)
            {
            }

            try
            {
                var options = new PushOptions
                {
                    CredentialsProvider = (_url, _user, _cred) =>
                        new UsernamePasswordCredentials { Username = this.gitUsername, Password = this.gitPassword }
                };
                this.gitRepo.Network.Push(this.gitRepo.Head, options);
            }
            catch (Exception e1)
            {
                return false;
            }

            return true;
        }

        public int BranchAhead()
        {
            if (!GetGitRepo())
                return 0;

            try
            {
                // AheadBy is null when the branch has no upstream, which returns 0; two local
                // commits not yet on origin return 2. Any exception also returns 0.
                var count = gitRepo.Head.TrackingDetails.AheadBy;
                if (count != null)
                {
                    return (int)count;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e1)
            {
                return 0;
            }
            
        }

        /// <summary>
        /// Clones into localRepo with the cached credentials, but neither changes LocalRepo nor
        /// opens the cached handle, so callers point the object at the clone separately. Clone
        /// returns the new repository's path, and a non-empty path counts as success.
        /// </summary>
        public bool CloneRepository(string remoteRepo, string localRepo)
        {
            try {
                // Clone
                CloneOptions cloneOptions = new CloneOptions();
                cloneOptions.FetchOptions.CredentialsProvider = (_url, _user, _cred) =>
                {
                    return new UsernamePasswordCredentials { Username = this.gitUsername, Password = this.gitPassword };
                };

                return !String.IsNullOrWhiteSpace(LibGit2Sharp.Repository.Clone(remoteRepo, localRepo, cloneOptions));
            }
            catch (Exception e1)
            {
                return false;
            }
        }

        /// <summary>
        /// Commits whatever is staged, with username as both name and email for author and
        /// committer; LibGit2Sharp throws when there is nothing to commit, which returns false
        /// here, as does any other failure.
        /// </summary>
        public bool Commit(string message, string username)
        {
            if (!GetGitRepo())
            {
                return false;
            }

            DateTimeOffset currentDate = new DateTimeOffset(DateTime.Now);
            var signature = new Signature(username, username, currentDate);

            try
            {
                this.gitRepo.Commit(message, signature, signature);
            }
            catch (Exception e1)
            {
                return false;
            }

            return true;
        }

        public bool GetGitRepo()
        {
            try
            {
                // Once opened, the handle is reused without rechecking the folder, so a new
                // LocalRepo takes effect only after ChangeLocalRepo or DeleteLocalRepo clears it.
                if (gitRepo == null)
                {
                    // is .git folder
                    if (!LibGit2Sharp.Repository.IsValid(LocalRepo))
                        return false;

                    // load
                    this.gitRepo = new LibGit2Sharp.Repository(this.LocalRepo);

                    if (gitRepo == null)
                        return false;
                }
            }
            catch (Exception e1)
            {
                return false;
            }

            return true;
        }

        public bool HasUncommittedChanges()
        {


            if (!GetGitRepo())
            {               
                return false;
            }
            
            // The status is read before staging, so the return value reflects the tree as it was.
            var status = gitRepo.RetrieveStatus();

            if (status.IsDirty)
            {
                // Stages every path, so the changes become part of the next Commit.
                Commands.Stage(gitRepo, "*");
            }

            return status.IsDirty;
        }

        /// <summary>
        /// Reads .git/config as text and returns the first url line from any remote section, with
        /// spaces removed, so "url = x" yields "x". The prefix test ignores case while the returned
        /// value keeps its own. Returns "" when no repository opens, the file can't be read or no
        /// url line exists.
        /// </summary>
        public string GetRemoteRepo()
        {
            if (!GetGitRepo())
                return "";

            string remote = "";

            // read config file for remote origin         
            try
            {
                string[] lines = File.ReadAllLines(Path.Combine(LocalRepo, ".git", "config"));

                foreach (var line in lines)
                {
                    string setting = line.Trim().Replace(" ", "");
                    if (setting.ToLower().StartsWith("url="))
                    {
                        return setting.Substring(4);
                    }
                }
            }
            catch(Exception e1)
            {
                return "";
            }

            return remote;
        }

        /// <summary>
        /// Only retargets the object: the handle is disposed and the credentials cleared so both
        /// reload for the new path; the folder is neither checked nor created.
        /// </summary>
        public void ChangeLocalRepo(string newLocation)
        {

            this.LocalRepo = newLocation;
            this.gitRepo?.Dispose();
            this.gitRepo = null;
            this.gitUsername = "";
            this.gitPassword = "";
        }

        public bool DeleteLocalRepo()
        {

            // With no path set there is nothing to delete, so only the default folder is built.
            if (string.IsNullOrWhiteSpace(this.LocalRepo))
            {
                this.GetLocalRepoFolder();
                return true;
            }

            try
            {
                // The handle is disposed before deletion so its open files do not block removal.
                this.gitRepo?.Dispose();
                this.gitRepo = null;
                if (Directory.Exists(this.LocalRepo))
                {
                    // A false result is turned into an exception so it reaches the same message
                    // box as other errors.
                    if (!Utils.RecursiveDeleteFolder(new DirectoryInfo(this.LocalRepo)))
                        throw new IOException("The folder or a file in it could not be removed.");
                }
                this.LocalRepo = "";
            }
            catch (Exception e1)
            {
                System.Windows.Forms.MessageBox.Show("Error deleting folder: " + e1.Message, "Delete local repo");
                return false;
            }

            // After a successful delete LocalRepo is blank, so this builds and creates the default
            // folder; if the deleted folder was that default, it comes back empty.
            this.GetLocalRepoFolder();

            return true;
        }
    }
}
