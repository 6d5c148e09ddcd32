/*
 * Holds machine and user identity values shared across the process. UserInformation fills them,
 * and the login, logout and password calls send them along. A value keeps its initial default when
 * its lookup throws.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;


namespace Lorvinix.Remoting 
{
    class Common
    {

        internal static string PcName = "?";
        internal static string PCDomainName = "Win98";
        internal static string PCUser = "?";
        internal static string IpLocal = "";
        internal static bool Debug = true;

        internal static void UserInformation()
        {
            try { PcName = Environment.MachineName; }
            catch { }
            try { PCDomainName = Environment.UserDomainName; }
            catch { }
            try { PCUser = Environment.UserName; }
            catch { }
            // Takes the first address that the host name resolves to. If resolution fails, IpLocal
            // stays empty.
            try { IpLocal = Dns.GetHostAddresses(Dns.GetHostName())[0].ToString(); }
            catch { }
        }
    }
}
