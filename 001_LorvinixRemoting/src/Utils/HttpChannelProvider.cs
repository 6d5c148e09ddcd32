using System;
using System.Collections;
using System.Net.Security;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Serialization.Formatters;
using Logos.Mediator;

namespace Lorvinix.Remoting.Utils
{

    public class HttpChannelProvider : IChannelProvider, IDisposable
    {
        /// <summary>
        /// Standardni channel provider, ki posreduje do aplikacije za klice (LoPolis_0.exe)
        /// </summary>
        /// <param name="url">URL na strezniki komponenti</param>
        /// <param name="username">aplikacijski uporabnik</param>
        /// <param name="password">aplikacijsko geslo</param>
        /// <param name="domain">domena strezniega racunalnika</param>
        public HttpChannelProvider(string url, string username, string password, string domain)
        {
            this.url = url;
            Initialize(username, password, domain);
        }

        private HttpChannel channel;
        private string url;

        #region Implementacija IDisposable in IChannelProvider

        /// <summary>
        /// Konfiguriranje channela
        /// </summary>
        /// <param name="username">aplikacijski uporabnik</param>
        /// <param name="password">aplikacijsko geslo</param>
        /// <param name="domain">domena strezniega racunalnika</param>
        private void Initialize(string username, string password, string domain)
        {
            IDictionary props = new Hashtable();
            props["typeFilterLevel"] = TypeFilterLevel.Full;        // da se lahko prenesejo nesamorezervirani objekti
            props["ref"] = "http";
            props["secure"] = true;                                 // default je "true"
            props["protectionLevel"] = ProtectionLevel.EncryptAndSign;
            props["tokenImpersonationLevel"] = System.Security.Principal.TokenImpersonationLevel.Impersonation;
            props["useDefaultCredentials"] = false;
            props["username"] = username;
            props["password"] = password;
            props["domain"] = domain;

            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            clientProvider.Next = new MonoResponseSinkProvider();          // Mono: glej MonoResponseSink

            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();     // ni obvezen

            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            channel = new HttpChannel(props, clientProvider, serverProvider);
        }

        /// <summary>
        /// Registriranje channela 
        /// </summary>
        public void RegisterChannel()
        {
            if (channel == null)
                return;
            try
            {
                try
                {
                    ChannelServices.RegisterChannel(channel, true);
                }
                catch (NotImplementedException)
                {
                    // Mono ne zna zavarovati HttpChannel-a; brez registracije bi klici sli skozi privzeti SOAP kanal
                    ChannelServices.RegisterChannel(channel, false);
                }
                RemotingConfiguration.RegisterWellKnownClientType(typeof(IMediator), url);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Odmontiranje channela 
        /// </summary>
        public void UnregisterChannel()
        {
            if (channel == null)
                return;
            try
            {
                ChannelServices.UnregisterChannel(channel);
            }
            catch
            {
            }
        }

        public IMediator GetActivatorObject()
        {
            return (IMediator)Activator.GetObject(typeof(IMediator), url);
        }

        public void Dispose()
        {
            if (channel != null)
                channel = null;
            url = null;
        }
        #endregion
    }
}
