/*
 * Maps and unmaps Windows network shares by calling NetUseAdd and NetUseDel from NetApi32 with the
 * supplied credentials. UNCAccess owns one connection: NetUse stores the path and credentials and
 * then connects, and NetUseDelete later removes the connection by that stored path, so NetUse must
 * run first. UNCAccessMgr is a dictionary from path to UNCAccess that keeps each connected path
 * once and can disconnect one or all of them. Each UNCAccess keeps the last NetApi32 status code in
 * LastError, where 0 means success.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace VELVOVO.EHRDisplay.Common
{
    public class UNCAccessMgr : Dictionary<string, UNCAccess>
    {
        /// <summary>
        /// This method returns true when the UNC path is added.
        /// It returns false when the path is already added or adding it failed.
        /// </summary>
        public bool Add(string UNCPath, string username, string domain, string password)
        {
            // Any exception from NetUse or from adding to the dictionary is swallowed and reported
            // as false.
            try
            {
                // Keys use the dictionary's default ordinal string comparer, so paths that differ
                // only in letter case count as different.
                if (!HasUNCPath(UNCPath))
                {
                    var oUnc = new UNCAccess();
                    // A failed connection is not kept, so a later Add tries again; it has nothing
                    // to delete when collected.
                    if (!oUnc.NetUse(UNCPath, username, domain, password))
                    {
                        GC.SuppressFinalize(oUnc);
                        return false;
                    }
                    Add(UNCPath, oUnc);
                    return true;
                }
            }
            catch (Exception)
            {
                //Ignore
            }
            return false;
        }

        public bool HasUNCPath(string UNCPath)
        {
            return ContainsKey(UNCPath);
        }

        public bool Disconnect(string UNCPath)
        {
            if (HasUNCPath(UNCPath))
            {
                // Returns the NetUseDel result and drops the entry, so a later Add connects again.
                var result = this[UNCPath].NetUseDelete();
                Remove(UNCPath);
                return result;
            }
            return false;
        }

        public void DisconnectAll()
        {
            if (this.Count > 0)
            {
                // Keys are copied to a list first, since Disconnect removes each entry; the
                // dictionary is cleared afterwards all the same.
                var Keys = this.Keys.ToList();
                Keys.ForEach(item => Disconnect(item));
                this.Clear();
            }

        }
    }

    public class UNCAccess : IDisposable
    {
        #region UNCAccess Returns

        // Success
        const int ERRNOERROR = 0;

        #endregion

        #region External Implementation
        [DllImport("NetApi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint NetUseAdd(string UncServerName, uint Level, ref USE_INFO_2 Buf, out uint ParmError);

        [DllImport("NetApi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint NetUseDel(string UncServerName, string UseName, uint ForceCond);

        #endregion

        #region Members

        string sUNCPath;
        string sUser;
        string sPassword;
        string sDomain;

        /// <summary>
        /// Holds the status code of the latest NetUseAdd or NetUseDel call, or the Win32 last error
        /// when the call threw.
        /// </summary>
        int iLastError = 0;

        #endregion

        public UNCAccess()
        {
        }

        public int LastError
        {
            get
            {
                return iLastError;
            }
        }

        #region Creator

        private bool disposed = false;

        /// <summary>
        /// Disconnect runs only on the first call, and not after NetUseDelete; later calls just
        /// set the flag again. The finalizer calls this same method, so an undisposed connection
        /// is removed when the object is collected.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                NetUseDelete();
            }
            disposed = true;
            GC.SuppressFinalize(this);
        }

        ~UNCAccess()
        {
            Dispose();
        }
        #endregion

        #region New UNC Access
        public bool NetUse(string UNCPath, string User, string Domain, string Password)
        {
            sUNCPath = UNCPath;
            sUser = User;
            sPassword = Password;
            sDomain = Domain;

            return NetUse();
        }

        private bool NetUse()
        {
            try
            {
                var xUse = new USE_INFO_2();
                xUse.ui2_remote = sUNCPath;
                xUse.ui2_username = sUser;
                xUse.ui2_domainname = sDomain;
                xUse.ui2_password = sPassword;
                // asg_type 0 requests a disk share, and ui2_local is left null so no drive letter
                // is assigned.
                xUse.ui2_asg_type = 0;
                xUse.ui2_usecount = 1;

                uint iParmError;
                // A null server name runs the call on the local computer, and level 2 tells
                // NetApi32 that the buffer is a USE_INFO_2.
                var uiResult = NetUseAdd(null, 2, ref xUse, out iParmError);
                iLastError = (int)uiResult;

                if (uiResult != ERRNOERROR)
                {
                    Logger.Write("Failed to connect the UNC path.");
                    Logger.WriteTrace(GetNetUseAddErrorMessage(iLastError, sUNCPath, sDomain, sUser, sPassword));
                }
                else if (uiResult == ERRNOERROR)
                {
                    Logger.Write("Successfully connected the UNC path.");
                    Logger.WriteTrace(string.Format("Successfully connected the UNC path: {0}", sUNCPath));
                }

                return (uiResult == ERRNOERROR);
            }
            catch
            {
                Logger.Write("Failed to connect the UNC path.");
                Logger.WriteTrace(GetNetUseAddErrorMessage(Marshal.GetLastWin32Error(), sUNCPath, sDomain, sUser, sPassword));
                return false;
            }
        }

        private string GetNetUseAddErrorMessage(int errorCode, string uncPath, string domain, string username, string password)
        {
            // The password is logged as asterisks of equal length, so a 6-character password
            // appears as ****** and null appears as an empty string.
            password = new String('*', password == null ? 0 : password.Length);
            string message = "\n************** NetUseAdd => Fails **************\n";
            message += string.Format("Error Code: {0}\n", errorCode);
            // Win32Exception turns the NetApi32 code into the system's message text for that code.
            message += string.Format("Error Message: {0}\n", new Win32Exception(errorCode).Message);
            message += string.Format("Remote Share Path: {0}\n", uncPath);
            message += string.Format("Domain: {0}\n", domain);
            message += string.Format("Username: {0}\n", username);
            message += string.Format("Password: {0}\n", password);
            message += "************************************************";

            return message;
        }

        /// <summary>
        /// The sequential Unicode layout mirrors the native USE_INFO_2 structure, and the field
        /// order must not change because the native side reads fields by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct USE_INFO_2
        {
            internal string ui2_local;
            internal string ui2_remote;
            internal string ui2_password;
            internal uint ui2_status;
            internal uint ui2_asg_type;
            internal uint ui2_refcount;
            internal uint ui2_usecount;
            internal string ui2_username;
            internal string ui2_domainname;
        }
        #endregion

        #region Delete NetUse
        public bool NetUseDelete()
        {
            // Once deleted, neither Dispose nor the finalizer deletes the path again, which could
            // drop a newer connection to it.
            disposed = true;
            try
            {
                // Deletes by the stored path, so it needs a prior NetUse; ForceCond 2
                // (USE_LOTS_OF_FORCE) closes the connection even with open files.
                var uiResult = NetUseDel(null, sUNCPath, 2);
                iLastError = (int)uiResult;
                return (uiResult == ERRNOERROR ? true : false);
            }
            catch
            {
                iLastError = Marshal.GetLastWin32Error();
                return false;
            }
        }
        #endregion
    }
}
