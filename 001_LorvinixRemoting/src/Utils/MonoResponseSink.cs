/*
 * Buffers each synchronous remoting response in memory before the client chain reads it. The
 * provider wraps whatever sink the next provider creates, so this sink sits in the chain where the
 * provider is registered. Requests, properties, request streams and async calls pass straight to
 * the next sink. Only ProcessMessage changes the result: it drains the transport response into a
 * MemoryStream, closes the transport stream and returns the rewound copy.
 */
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace Lorvinix.Remoting.Utils
{
    /// <summary>
    /// Monov HTTP transportni sink odgovora nikoli ne zapre, zato tretji klic obvisi (dve povezavi v bazenu).
    /// Ta sink za binarnim formaterjem odgovor prepise v pomnilnik in tok zapre. Napaka je Monova.
    /// </summary>
    class MonoResponseSinkProvider : IClientChannelSinkProvider
    {
        /// <summary>
        /// Next must be set before CreateSink runs, or the wrapped call throws
        /// NullReferenceException.
        /// </summary>
        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            return new MonoResponseSink(Next.CreateSink(channel, url, remoteChannelData));
        }
    }

    class MonoResponseSink : IClientChannelSink
    {
        public MonoResponseSink(IClientChannelSink next)
        {
            NextChannelSink = next;
        }

        public IClientChannelSink NextChannelSink { get; private set; }

        /// <summary>
        /// Delegated, so channel properties set on this wrapper reach the transport sink below it.
        /// </summary>
        public IDictionary Properties { get { return NextChannelSink.Properties; } }

        public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            Stream response;
            NextChannelSink.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out response);
            MemoryStream ms = new MemoryStream();
            // The transport stream is read to its end before it is closed, so the copy holds the
            // whole message.
            response.CopyTo(ms);
            response.Close();
            // Rewound so the caller reads from the first byte; otherwise the copy would read as
            // empty.
            ms.Position = 0;
            responseStream = ms;
        }

        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            NextChannelSink.AsyncProcessRequest(sinkStack, msg, headers, stream);
        }

        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
        {
            // Async responses go up the stack unchanged; only the synchronous path is buffered.
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            return NextChannelSink.GetRequestStream(msg, headers);
        }
    }
}
