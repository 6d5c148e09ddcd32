/*
 * Declares the operations a channel provider offers for reaching an IMediator, plus an internal
 * enum of login kinds.
 */
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using System.Runtime.Remoting.Channels;
using Logos.Mediator;

namespace Lorvinix.Remoting.Utils
{
	public interface IChannelProvider
	{
		void RegisterChannel();
		void UnregisterChannel();
		IMediator GetActivatorObject();
		void Dispose();
	}

	enum LoginType
	{
		None,
		LoPolis,
		Dokument
	}
}
