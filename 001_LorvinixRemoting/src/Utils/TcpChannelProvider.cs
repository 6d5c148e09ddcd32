using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Net.Security;
using System.Security.Principal;
using Logos.Mediator;

namespace Lorvinix.Remoting.Utils
{
	/// <summary>
	/// Builds a secure client TcpChannel and hands out IMediator proxies for url. RegisterChannel
	/// must run before a proxy is used.
	/// </summary>
	class TcpChannelProvider : IChannelProvider, IDisposable
	{
		private TcpChannel channel;
		private string url;
		//
		// --- Constructors, Destructors and Finalizers ----------------------------
		//

		public TcpChannelProvider(string url, string username, string password, string domain)
		{
			this.url = url;
			Initialize(username, password, domain);
		}

		private void Initialize(string username, string password, string domain )
		{
			IDictionary properties = new Hashtable();
			properties["port"] = 0; // The port is set to 0 on the server side because we do not need any listening port.
			// Low limits which types the formatter will deserialize. The server-side sink below is
			// set the same way.
			properties["typeFilterLevel"] = TypeFilterLevel.Low;
			properties["ref"] = "tcp";

			// With secure set to true, the server channel must also be secure or the connection
			// fails.
			properties["secure"] = true;
			properties["protectionLevel"] = ProtectionLevel.EncryptAndSign;
			// Lets the server impersonate the identity given by username, password and domain.
			properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
			//If set to true, by this property the application indicates that will use
			//the password associated with their user profile to encrypt the data
			properties["useDefaultCredentials"] = false;

			//If use the password associated with their user profile 
			//to encrypt the data property is set to false assign the user name and password.
			properties["username"] = username;
			properties["password"] = password;
			properties["domain"] = domain;

			BinaryClientFormatterSinkProvider formatter = new BinaryClientFormatterSinkProvider();
			BinaryServerFormatterSinkProvider serverFormatter = new BinaryServerFormatterSinkProvider();
			serverFormatter.TypeFilterLevel = TypeFilterLevel.Low;
			channel = new TcpChannel(properties, formatter, serverFormatter);
			
		}

		//
		// --- IChannelProvider implementation -------------------------------------
		//

		public void RegisterChannel()
		{
			if (channel == null) 
				return;

			try 
			{
				// Passing true for ensureSecurity makes registration require a secure channel.
				ChannelServices.RegisterChannel(channel, true);
				RemotingConfiguration.RegisterWellKnownClientType(typeof(IMediator), url);
			}
			catch 
			{
			}
		}
	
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
			// Activator.GetObject returns a proxy without contacting the server. Connection errors
			// surface on the first call.
			return (IMediator)Activator.GetObject(typeof(IMediator),url);

		}
		#region IChannelProvider Members


		public void Dispose()
		{
			if (channel != null)
				channel = null;
			url = null;
		}

		#endregion
	}
}
