/*
 * Wraps RS to decide whether the process may connect and how its login arguments are read. It
 * exposes RS's decrypted connection settings and keeps GetArgs, which CheckParameters fills from
 * RS.SetArgs in development mode. GetLoginType must run after CheckParameters, because in
 * development mode it takes the login values from GetArgs instead of the caller's arguments. Its
 * result tells Remote which login overload to call.
 */
using System;

namespace Lorvinix.Remoting.Utils
{
    class SecProvider
    {
        private bool razvoj;
        private bool dokument;
        private RS rs;

        public SecProvider(bool razvoj, bool dokument)
        {
            this.dokument = dokument;
            this.razvoj = razvoj;
            this.rs = new RS(razvoj);
        }

        public bool IsDocSys { get { return dokument; } }

        public bool IsDebug { get { return razvoj; } }

        public string Domena { get { return rs.Domena; } }

        public string Geslo { get { return rs.Geslo; } }

        public string Url {  get { return rs.URI; } }
        
        public string UserName { get { return rs.UserName; } }

        public string[] GetArgs { get; private set; }
        /// <summary>
        /// Preveri prejete parametre
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="main"></param>
        /// <returns></returns>
        public bool CheckParameters(string[] arg, out bool main)
        {
            // main is set to true only in the end-user Start branch.
            main = false;
            GetArgs = null;
            if (arg == null || (arg.Length < 3 || arg.Length > 4))
            {
                // In development mode a null or wrongly sized array is not rejected here and falls
                // through to the development branches.
                if (!razvoj)
                    return false;
            }

            //koncnih uporabnikov
            if (!razvoj && arg[0] == "Start" && arg[1] == "LoPolis_1" && rs.IsCorect(arg[2]))
            {
                // The end-user launch needs exactly Start and LoPolis_1, followed by a key that RS
                // matches against its image-derived string.
                main = true;
                return true;
            }

            //preverjanje ravoja zaganjalniki
            if (razvoj && dokument && arg != null && arg.Length == 4 && arg[0] == "0")
            {
                // In development document mode, four arguments starting with "0" load the login
                // values from the registry; any other non-null array in that mode is accepted
                // without loading them.
                GetArgs = rs.SetArgs();

                if (GetArgs == null)
                    return false;

                return true;
            }
            else if (razvoj && dokument && arg != null)
                return true;

            //preverjanje koncnih uporabnikov.exe
            if (razvoj)
            {
                // RS was built with the same razvoj flag, so SetArgs returns a three-element array
                // here and the null check does not reject; the elements themselves may be null.
                GetArgs = rs.SetArgs();

                if (GetArgs == null)
                    return false;

                return true;
            }

            // Outside development mode, arguments other than the Start form pass only when the
            // first three equal registry entries 7, 8 and 9 decrypted by RS.
            return rs.IsCorect(arg);
        }
        /// <summary>
        /// Preverimo pravilnost prijave
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool IsCorect(string[] arg)
        {
            return rs.IsCorect(arg);
        }

        /// <summary>
        /// Nastavi tip logina
        /// </summary>
        /// <param name="inArgs"></param>
        /// <param name="outArgs"></param>
        /// <returns></returns>
        public LoginType GetLoginType(string[] inArgs, out string[] outArgs)
        {
            LoginType loginType = LoginType.None;

            // By default the caller's own array is reused, so the normalisation below rewrites its
            // elements in place.
            outArgs = inArgs;
            
            if (IsDebug && IsDocSys && inArgs == null)
                outArgs = new string[] { GetArgs[0], GetArgs[1], GetArgs[2], "0" };
            else if (IsDebug && !IsDocSys)
                outArgs = GetArgs;
            else if (IsDebug && IsDocSys && GetArgs != null)
            {
                // Requires inArgs to have at least four elements; the caller's array receives the
                // registry values and "0".
                outArgs[0] = GetArgs[0];
                outArgs[1] = GetArgs[1];
                outArgs[2] = GetArgs[2];
                outArgs[3] = "0";
            }

            if (outArgs != null && outArgs.Length == 3)
            {
                //ce smo v Studiu LoPolis_1.exe, so argumenti v obliki string prepoznamo jih
                try
                {
                    // Example: {"007","12","-3"} becomes {"7","12","-3"} with type LoPolis. A
                    // non-numeric or out-of-range value leaves the type None, possibly after
                    // earlier elements were already rewritten.
                    outArgs[0] = Convert.ToInt32(outArgs[0]).ToString();
                    outArgs[1] = Convert.ToInt64(outArgs[1]).ToString();
                    outArgs[2] = Convert.ToInt64(outArgs[2]).ToString();

                    loginType = LoginType.LoPolis;
                }
                catch
                {
                    
                }
            }
            else if (outArgs != null && outArgs.Length == 4)
            {
                try
                {
                    //ce smo v Dokument2.exe so argumenti v obliki string prepoznamo jih
                    outArgs[0] = Convert.ToInt32(outArgs[0]).ToString();
                    outArgs[1] = Convert.ToInt64(outArgs[1]).ToString();
                    outArgs[2] = Convert.ToInt64(outArgs[2]).ToString();
                    // The fourth value must fit in a byte, from 0 to 255; "256" throws and the
                    // type stays None.
                    outArgs[3] = Convert.ToByte(outArgs[3]).ToString();

                    loginType = LoginType.Dokument;
                }
                catch
                {
                    
                }
            }

            return loginType;
        }
    }
}
