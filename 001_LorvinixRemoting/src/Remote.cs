/*
 * Client-side facade that logs a user in to a remote IMediator service over an HTTP remoting
 * channel and forwards logout, password, logging and status calls to it. The constructors run
 * Initialize, which asks SecProvider to validate the launch arguments. On success, Initialize
 * gathers machine identity and builds the channel provider from the decrypted connection settings,
 * and IsCorect and ErrorMessage report the outcome. Most calls after that do nothing until a login
 * overload has stored the im proxy. Remote calls are bracketed by RaiseDataTransfer, first with an
 * active mode and then with None, so subscribers can track activity.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

using Logos.Mediator;

namespace Lorvinix.Remoting
{
    public class Remote : IDisposable
    {
        /// <summary>
        /// Stays null unless Initialize passed the parameter check. The register and unregister
        /// helpers tolerate null, but the login and update methods call GetActivatorObject on it
        /// directly.
        /// </summary>
        Utils.IChannelProvider channelProvider = null;
        Utils.SecProvider secProvider = null;
        /// <summary>
        /// Proxy stored by the login methods; UnregisterChannel(true) resets it to null together
        /// with DB.
        /// </summary>
        IMediator im = null;

        public string[] GetArgs = null;

        public string ErrorMessage = "";

        /// <summary>
        /// DB, PostaSlovenije and MikroCop are created only after a login whose Z1 is above
        /// Int64.MinValue, and each one receives im and this instance.
        /// </summary>
        public Dalc DB = null;

        public PostaSlovenije PostaSlovenije = null;

        public MikroCop MikroCop = null;

        public bool IsCorect = false;

        /// <summary>
        /// Konstruktor zaganjalniki obracun.exe, Zdb.exe, eDavki.exe, Izvozi.exe
        /// </summary>
        /// <param name="arg">Args[]</param>
        /// <param name="Razvoj">izbran parameter iz ProjectProperties.cs</param>
        public Remote(string[] arg, bool Razvoj)
        {
            Initialize(arg, Razvoj, false);
        }
        /// <summary>
        /// Konstruktor LoPolis_0.exe
        /// </summary>
        /// <param name="arg">Args[]</param>
        /// <param name="Razvoj">izbran parameter iz ProjectProperties.cs</param>
        /// <param name="Dokument">informacija ali prepoznavemo LoPolis_0.exe</param>
        public Remote(string[] arg, bool Razvoj, bool Dokument)
        {
            Initialize(arg, Razvoj, Dokument);
        }

        private void Initialize(string[] arg, bool razvoj, bool dokument)
        {
            // Creating SecProvider builds an RS, which reads and decrypts the registry at once.
            secProvider = new Utils.SecProvider(razvoj, dokument);


            DB = null;
            im = null;
            PostaSlovenije = null;
            MikroCop = null;

            bool Main = false;

            //CheckParameters ugotovi ali je koncni uporanik 
            if (secProvider.CheckParameters(arg, out Main))
            {
                // Identity values are collected only after a successful check, and before any
                // login call sends them.
                Common.UserInformation();

                // This only builds the channel provider; registration happens later, in each
                // login, update or connection-test call.
                ConfigChannel();
                IsCorect = true;
                ErrorMessage = "";
                return;
            }

            // Outside development mode a failed check leaves ErrorMessage empty, so callers have
            // to test IsCorect.
            IsCorect = false;

            //Nastevamo napake pri prijavi v razvojno okolje
            if (razvoj)
                ErrorMessage = "Niste prijavljeni v razvojno okolje LoPolis.";
        }

        #region Uporaba

        /// <summary>
        /// Prijava v aplikacijo
        /// </summary>
        /// <param name="Uporabnik"></param>
        /// <param name="Geslo"></param>
        /// <param name="Parm"></param>
        /// <returns></returns>
        public IUporab UporabPrijava(string Uporabnik, string Geslo, object Parm)
        {
            RaiseDataTransfer(DataTransferMode.ReadWrite);

            RegisterChannel();
            im = channelProvider.GetActivatorObject();
            IUporab iu = im.UporabPrijava(Uporabnik, Geslo, Parm, Common.PCDomainName, Common.PcName, Common.PCUser, Common.IpLocal);
            
            RaiseDataTransfer(DataTransferMode.None);

            // Example: a MsgAction of 0 or 2 unregisters, which also sets DB and im to null, while
            // -1 or 1 keeps the channel registered.
            if (iu.MsgAction > -1 && iu.MsgAction != 1)
                UnregisterChannel();

            // Only a Z1 above Int64.MinValue creates the three helper objects.
            if (iu.Z1 > Int64.MinValue)
            {
                DB = new Dalc(im, this);
                PostaSlovenije = new PostaSlovenije(im, this);
                MikroCop = new MikroCop(im, this);
            }
            return iu;
        }

        /// <summary>
        /// Prijava v aplikacijo
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public IUporab UporabPrijava(string[] arg)
        {
            string[] outArgs = null;

            // GetLoginType picks the overload by the number of normalised arguments: three go to
            // the LoPolis overload and four to the Dokument overload.
            Utils.LoginType loginType = secProvider.GetLoginType(arg, out outArgs);

            if (loginType == Utils.LoginType.LoPolis)
            {
                // GetLoginType has already round-tripped these strings through Convert, so Parse
                // receives canonical numbers.
                return UporabPrijava(Int32.Parse(outArgs[0]), Int64.Parse(outArgs[1]), Int64.Parse(outArgs[2]));
            }
            else if (loginType == Utils.LoginType.Dokument)
            {
                return UporabPrijava(Int32.Parse(outArgs[0]), Int64.Parse(outArgs[1]), Int64.Parse(outArgs[2]), Byte.Parse(outArgs[3]));
            }
            else
            {
                // Unrecognised arguments set IsCorect to false even after a successful
                // construction.
                IsCorect = false;
                return null;
            }
        }

        /// <summary>
        /// Prijava v LoPolis-u
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <returns></returns>
        public IUporab UporabPrijava(int UporabID, Int64 z1, Int64 z2)
        {
            // Rejects the call before any network traffic unless the three values, as strings,
            // equal registry entries 7, 8 and 9 decrypted by RS. For example, a UporabID of 42 is
            // compared as "42".
            if (!secProvider.IsCorect(new string[] { UporabID.ToString(), z1.ToString(), z2.ToString() }))
                return null;

            RaiseDataTransfer(DataTransferMode.ReadWrite);

            RegisterChannel();
            im = channelProvider.GetActivatorObject();
            IUporab iu = im.UporabPrijava(UporabID, z1, z2, Common.PCDomainName, Common.PcName, Common.PCUser);

            RaiseDataTransfer(DataTransferMode.None);

            if (iu.Z1 > Int64.MinValue)
            {
                DB = new Dalc(im, this);
                PostaSlovenije = new PostaSlovenije(im, this);
                MikroCop = new MikroCop(im, this);
            }
            else
            {
                // A Z1 equal to Int64.MinValue unregisters and clears im, so the later calls that
                // check im do nothing until the next login.
                UnregisterChannel();
            }

            return iu;
        }


        /// <summary>
        /// Prijava v LoPolis-u iz Dokumenta, Izpisi...
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="BazaTip"></param>
        /// <returns></returns>
        public IUporab UporabPrijava(int UporabID, Int64 z1, Int64 z2, byte BazaTip)
        {
            // Unlike the three-value overload, this one sends the call without a
            // secProvider.IsCorect check.
            RaiseDataTransfer(DataTransferMode.ReadWrite);

            RegisterChannel();
            im = channelProvider.GetActivatorObject();
            IUporab iu = im.UporabPrijava(UporabID, z1, z2, BazaTip, Common.PCDomainName, Common.PcName, Common.PCUser);

            RaiseDataTransfer(DataTransferMode.None);

            if (iu.Z1 > Int64.MinValue)
            {
                DB = new Dalc(im, this);
                PostaSlovenije = new PostaSlovenije(im, this);
                MikroCop = new MikroCop(im, this);
            }
            else
            {
                UnregisterChannel();
            }

            return iu;
        }
        public void UporabOdjava(int UporabID, Int64 z1, Int64 z2)
        {
            // OdjavilSistem is false here and true in UporabOdjavaSistem; both go through the
            // private overload below.
            UporabOdjava(UporabID, z1, z2, false);
        }

        public void UporabOdjavaSistem(int UporabID, Int64 z1, Int64 z2)
        {
            UporabOdjava(UporabID, z1, z2, true);
        }


        /// <summary>
        /// Odjava iz aplikacije
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="OdjavilSistem"></param>
        private void UporabOdjava(int UporabID, Int64 z1, Int64 z2, bool OdjavilSistem)
        {
            RaiseDataTransfer(DataTransferMode.ReadWrite);

            // IsDocSys selects the server overload; the document-system variant omits the local IP
            // address.
            if (im != null)
                if (secProvider.IsDocSys)
                    im.UporabOdjava(UporabID, z1, z2, Common.PCDomainName, Common.PcName, Common.PCUser, OdjavilSistem);
                else
                    im.UporabOdjava(UporabID, z1, z2, Common.PCDomainName, Common.PcName, Common.PCUser, Common.IpLocal, OdjavilSistem);

            // Unregisters even when im is null, and clears DB and im so later log calls become
            // no-ops until the next login.
            UnregisterChannel();
            RaiseDataTransfer(DataTransferMode.None);
        }
        /// <summary>
        /// Sprememba gesla, ne uporabljamo v LoPolis 1.4.6
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public object UporabGeslo(int UporabID, Int64 z1, Int64 z2, object v1, object v2)
        {
            RaiseDataTransfer(DataTransferMode.ReadWrite);

            // Without a prior login, im is null and the method returns null after raising
            // ReadWrite and then None.
            if (im != null)
            {
                object retValue = im.UporabGeslo(UporabID, z1, z2, v1, v2, Common.PCDomainName, Common.PcName, Common.PCUser);

                RaiseDataTransfer(DataTransferMode.None);

                return retValue;
            }

            RaiseDataTransfer(DataTransferMode.None);

            return null;
        }

        /// <summary>
        /// Log klica iz Menija LoPolisa
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="UstanovaID"></param>
        /// <param name="modul"></param>
        /// <param name="postopek"></param>
        public void LogModulPostopek(int UporabID, Int64 z1, Int64 z2, int UstanovaID, int modul, int postopek)
        {
            // The event is raised only inside this check, so no notification fires when no login
            // has set im.
            if (im != null)
            {
                RaiseDataTransfer(DataTransferMode.ReadWrite);

                im.LogModulPostopek(UporabID, z1, z2, UstanovaID, modul, postopek);

                RaiseDataTransfer(DataTransferMode.None);
            }
        }

        /// <summary>
        /// Log ob zapiranju modula
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="ModulID"></param>
        public void LogModulClosed(int UporabID, Int64 z1, Int64 z2, string ModulID)
        {
            if (im != null)
            {
                RaiseDataTransfer(DataTransferMode.ReadWrite);

                im.LogModulClosed(UporabID, z1, z2, ModulID);

                RaiseDataTransfer(DataTransferMode.None);
            }
        }

        /// <summary>
        /// Log ob nalaganju modula
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="ModulID"></param>
        public void LogModulLoad(int UporabID, Int64 z1, Int64 z2, string ModulID)
        {
            if (im != null)
            {
                RaiseDataTransfer(DataTransferMode.ReadWrite);

                im.LogModulLoad(UporabID, z1, z2, ModulID);

                RaiseDataTransfer(DataTransferMode.None);
            }
        }

        /// <summary>
        /// Log napak
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="UstanovaID"></param>
        /// <param name="Source"></param>
        /// <param name="Message"></param>
        /// <param name="StackTrace"></param>
        public void ErrorProvider(int UporabID, Int64 z1, Int64 z2, int UstanovaID, string Source, string Message, string StackTrace)
        {
            if (im != null)
            {
                // Error logging reports Write mode, while the other log calls report ReadWrite.
                RaiseDataTransfer(DataTransferMode.Write);

                im.ErrorProvider(UporabID, z1, z2, UstanovaID, Source, Message, StackTrace);

                RaiseDataTransfer(DataTransferMode.None);
            }
        }
        /// <summary>
        /// Samo za eDavki
        /// </summary>
        /// <param name="Verzija"></param>
        /// <returns></returns>
        public bool UpdateMainProgram(string Verzija)
        {
            bool ret = false;
            RaiseDataTransfer(DataTransferMode.Read);

            RegisterChannel();
            im = channelProvider.GetActivatorObject();
            ret = im.UpdateMainProgram(Verzija);
            // Unregisters with dispose false, so im keeps this new proxy and DB stays set; any im
            // from an earlier login is replaced.
            UnregisterChannel(false);
            
            RaiseDataTransfer(DataTransferMode.None);

            return ret;
        }

        /// <summary>
        /// Ne uporabljamo 
        /// </summary>
        /// <returns></returns>
        public object UpdateMainProgram()
        {
            object ret = null;

            RaiseDataTransfer(DataTransferMode.Read);

            // Follows the same register, activate and unregister sequence as the string overload,
            // but calls the parameterless server method.
            RegisterChannel();
            im = channelProvider.GetActivatorObject();
            ret = im.UpdateMainProgram();
            UnregisterChannel(false);
            
            RaiseDataTransfer(DataTransferMode.None);

            return ret;
        }

        #endregion

        #region Test predno se prijavimo

        /// <summary>
        /// Preveri ce je uporabnik ze prijavljen v LoPolis
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <returns></returns>
        public bool IsUserConnected(int UporabID, Int64 z1, Int64 z2)
        {
            RaiseDataTransfer(DataTransferMode.Read);

            // Returns false without a server call when no login has set im.
            if (im != null)
            {
                bool isConnected = im.IsUserConnected(UporabID, z1, z2);

                RaiseDataTransfer(DataTransferMode.None);

                return isConnected;
            }

            RaiseDataTransfer(DataTransferMode.None);

            return false;
        }

        /// <summary>
        /// Preveri ali je aktivna komunikacija z LoPolis Remoting
        /// </summary>
        /// <returns></returns>
        public bool IsConnection()
        {
            RaiseDataTransfer(DataTransferMode.Read);

            // When a channel provider exists but no proxy does, this registers the channel and
            // keeps a new proxy in im.
            if (im == null && channelProvider != null)
            {
                RegisterChannel();
                im = channelProvider.GetActivatorObject();
            }

            if (im != null)
            {
                bool ret = false;
                // Any exception from the remote call is swallowed and reported as false.
                try
                {
                    ret = im.IsConnection();
                }
                catch
                {
                }

                RaiseDataTransfer(DataTransferMode.None);

                return ret;
            }

            RaiseDataTransfer(DataTransferMode.None);

            return false;
        }

        /// <summary>
        /// Pri testiranju mobilnih naprav
        /// </summary>
        /// <param name="UporabID"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public object IsGuest(int UporabID, Int64 z1, Int64 z2, object Key)
        {
            RaiseDataTransfer(DataTransferMode.Read);

            if (im != null)
            {
                object guest = im.IsGuest(UporabID, z1, z2, Key);

                RaiseDataTransfer(DataTransferMode.None);

                return guest;
            }

            RaiseDataTransfer(DataTransferMode.None);

            // Without a proxy, the Key passed in is returned unchanged.
            return Key;
        }
        #endregion

        public delegate void OnDataTransfer(DataTransferMode mode);

        /// <summary>
        /// Backing delegate for DataTransfer. Add and remove are synchronized on the instance, so
        /// concurrent subscriptions do not lose handlers.
        /// </summary>
        private OnDataTransfer _onDataTransfer;
        public event OnDataTransfer DataTransfer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _onDataTransfer += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _onDataTransfer -= value;
            }
        }

        /// <summary>
        /// Kokne GC
        /// </summary>
        public void Dispose()
        {
            // UnregisterChannel clears DB and im only when a channel provider exists; DB is not
            // cleared anywhere else here.
            UnregisterChannel();
            if (channelProvider != null)
                channelProvider.Dispose();
            channelProvider = null;
            secProvider = null;
            PostaSlovenije = null;
            MikroCop = null;
            GetArgs = null;
            ErrorMessage = null;
        }

        #region Channel metode
        private void ConfigChannel()
        {
            if (channelProvider != null)
                return;

            string Url = secProvider.Url;
            // Plain string replacement; if the registry URL lacks the expected substring, it is
            // used unchanged.
            if (secProvider.IsDocSys)
                Url = Url.Replace("9008/LoPolis.Service.rem", "9009/Dokument2.rem");

            channelProvider = new Utils.HttpChannelProvider(Url, secProvider.UserName, secProvider.Geslo, secProvider.Domena);
        }

        private void RegisterChannel()
        {
            if (channelProvider != null)
                channelProvider.RegisterChannel();
        }

        private void UnregisterChannel()
        {
            UnregisterChannel(true);
        }

        /// <summary>
        /// A dispose of true also drops DB and im, while UpdateMainProgram passes false to keep
        /// them.
        /// </summary>
        private void UnregisterChannel(bool dispose)
        {
            if (channelProvider != null)
            {
                channelProvider.UnregisterChannel();
                if (dispose)
                {
                    DB = null;
                    im = null;
                }
            }

        }

        #endregion

        internal void RaiseDataTransfer(DataTransferMode mode)
        {
            // Handlers run synchronously on the calling thread, and any exception they throw is
            // swallowed so a remote call still proceeds.
            if (_onDataTransfer != null)
            {
                try
                {
                    _onDataTransfer(mode);
                }
                catch { }
            }
        }
    }
}
