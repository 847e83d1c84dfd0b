/*
 * Configures an HTTPS SOAP binding that presents a client certificate, raises the message size
 * limits and sets fixed timeouts. It also swaps the standard text encoder for a wrapper so that
 * responses labelled ISO-8859-15 can be read. The chain runs from CreateBindingElements to
 * CustomTextMessageEncodingBindingElement, which builds CustomTextMessageEncoderFactory, which
 * holds one CustomTextMessageEncoder around a standard UTF-8 text encoder. Incoming bytes are
 * decoded with the charset named in the Content-Type, re-encoded as UTF-8 and passed to the inner
 * encoder, while outgoing messages go through the inner encoder unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.IO;

namespace CALVILIO.POS.Server.Verifactu
{
    public class VerifactuBinding : BasicHttpsBinding
    {
        public VerifactuBinding()
        {
            // Both limits are 2,000,000 bytes; under buffered transfer WCF requires MaxBufferSize
            // to equal MaxReceivedMessageSize, so change the two together.
            MaxReceivedMessageSize = 2000000;
            MaxBufferSize = 2000000;
            OpenTimeout = TimeSpan.FromMinutes(1);
            SendTimeout = TimeSpan.FromMinutes(5);
            ReceiveTimeout = TimeSpan.FromMinutes(5);
            CloseTimeout = TimeSpan.FromMinutes(1);
            // MaxStringContentLength and MaxArrayLength match the 2,000,000-byte message limit so
            // a single large text node can fill a whole message, while MaxDepth 32 caps element
            // nesting.
            ReaderQuotas = new XmlDictionaryReaderQuotas()
            {
                MaxDepth = 32,
                MaxStringContentLength = 2000000,
                MaxArrayLength = 2000000,
                MaxBytesPerRead = 4096,
                MaxNameTableCharCount = 16384,
            };
            // Certificate transport credentials make the TLS handshake present the certificate set
            // on the client's ClientCredentials, which VerifactuSoapClientFactory fills in.
            Security = new BasicHttpsSecurity
            {
                Transport = new HttpTransportSecurity
                {

                    ClientCredentialType = HttpClientCredentialType.Certificate
                }
            };
        }


        public override BindingElementCollection CreateBindingElements()
        {
            BindingElementCollection collection = base.CreateBindingElements();
            // First throws InvalidOperationException if the base binding yields no text encoding
            // element, as happens when MessageEncoding is not Text.
            BindingElement textMessageEncodingBindingElement = collection.First(x => x is TextMessageEncodingBindingElement);
            // The replacement goes in at the same index because the encoding element has to stay
            // above the transport element in the stack.
            int idx = collection.IndexOf(textMessageEncodingBindingElement);
            collection.RemoveAt(idx);
            // The message version is fixed here to SOAP 1.1 with WS-Addressing 1.0, independent of
            // the version the base binding would use.
            collection.Insert(idx, new CustomTextMessageEncodingBindingElement(MessageVersion.Soap11WSAddressing10));

            return collection;
        }

        /// <summary>
        /// Wraps a standard encoder: content type, media type, message version and properties all
        /// come from the inner encoder, and only reading changes.
        /// </summary>
        private class CustomTextMessageEncoder : MessageEncoder
        {
            private readonly MessageEncoder _innerEncoder;

            public CustomTextMessageEncoder(MessageEncoder innerEncoder)
            {
                _innerEncoder = innerEncoder ?? throw new ArgumentNullException("innerEncoder");
            }

            public override string ContentType
            {
                get { return _innerEncoder.ContentType; }
            }

            public override string MediaType
            {
                get { return _innerEncoder.MediaType; }
            }

            public override MessageVersion MessageVersion
            {
                get { return _innerEncoder.MessageVersion; }
            }

            public override bool IsContentTypeSupported(string contentType)
            {
                // Any content type containing text/xml or application/soap+xml is accepted
                // whatever its charset parameter, so an ISO-8859-15 label does not cause the
                // response to be refused.
                return base.IsContentTypeSupported(contentType) || contentType.Contains("text/xml") || contentType.Contains("application/soap+xml");
            }

            public override T GetProperty<T>()
            {
                return _innerEncoder.GetProperty<T>();
            }

            /// <summary>
            /// Only the segment's Count bytes from Offset are decoded. An "é" that arrives as one
            /// ISO-8859-15 byte becomes two UTF-8 bytes, so the new stream can be longer than the
            /// received segment.
            /// </summary>
            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                // Determinar la codificación desde el Content-Type
                var encoding = GetEncodingFromContentType(contentType);

                // Convertir el array de bytes a una cadena usando la codificación adecuada
                var bufferArray = buffer.Array.Skip(buffer.Offset).Take(buffer.Count).ToArray();
                // The body is decoded with the charset from the Content-Type and then re-encoded
                // as UTF-8, so the inner UTF-8 text encoder can read it.
                var xmlString = encoding.GetString(bufferArray);

                // Convertir la cadena a un MemoryStream con la codificación correcta
                var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString));

                // Llamar al encoder interno para procesar el mensaje
                return _innerEncoder.ReadMessage(memoryStream, int.MaxValue);
            }



            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                // As above: decoded with the charset from the Content-Type and handed on as UTF-8.
                var xmlString = new StreamReader(stream, GetEncodingFromContentType(contentType)).ReadToEnd();
                // The inner encoder's own content type is passed instead of the received one, so
                // it sees the UTF-8 label that matches the re-encoded bytes.
                return _innerEncoder.ReadMessage(new MemoryStream(Encoding.UTF8.GetBytes(xmlString)), maxSizeOfHeaders, _innerEncoder.ContentType);
            }

            /// <summary>
            /// Writes are not re-encoded, so outgoing requests are always the inner encoder's UTF-8
            /// text.
            /// </summary>
            public override void WriteMessage(Message message, Stream stream)
            {
                _innerEncoder.WriteMessage(message, stream);
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                return _innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);
            }

            /// <summary>
            /// The match is a case-sensitive substring test, so only the exact text
            /// "charset=ISO-8859-15" selects that encoding; a lowercase or quoted charset value
            /// falls back to UTF-8.
            /// </summary>
            private Encoding GetEncodingFromContentType(string contentType)
            {
                // Si el Content-Type viene como ISO-8859-15, lo convertimos a esa codificación, si no, a UTF-8
                if (contentType.Contains("charset=ISO-8859-15"))
                {
                    return Encoding.GetEncoding("ISO-8859-15");
                }
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Creates the encoder once at construction, and every read of Encoder returns that same
        /// instance.
        /// </summary>
        private class CustomTextMessageEncoderFactory : MessageEncoderFactory
        {
            private readonly MessageEncoder _encoder;

            public CustomTextMessageEncoderFactory(MessageVersion messageVersion)
            {
                // The inner encoder is fixed to UTF-8, which is why both ReadMessage overloads
                // re-encode to UTF-8 before delegating.
                var innerEncoder = new TextMessageEncodingBindingElement(messageVersion, Encoding.UTF8).CreateMessageEncoderFactory().Encoder;
                _encoder = new CustomTextMessageEncoder(innerEncoder);
            }

            public override MessageEncoder Encoder
            {
                get { return _encoder; }
            }

            public override MessageVersion MessageVersion
            {
                get { return _encoder.MessageVersion; }
            }
        }

        private class CustomTextMessageEncodingBindingElement : MessageEncodingBindingElement
        {
            private MessageVersion _messageVersion;

            public CustomTextMessageEncodingBindingElement(MessageVersion messageVersion)
            {
                _messageVersion = messageVersion ?? throw new ArgumentNullException("messageVersion");
            }

            public override MessageVersion MessageVersion
            {
                get { return _messageVersion; }
                set { _messageVersion = value; }
            }

            public override MessageEncoderFactory CreateMessageEncoderFactory()
            {
                return new CustomTextMessageEncoderFactory(this.MessageVersion);
            }

            /// <summary>
            /// WCF clones binding elements while building the channel stack, so the clone must
            /// carry the same message version.
            /// </summary>
            public override BindingElement Clone()
            {
                return new CustomTextMessageEncodingBindingElement(_messageVersion);
            }

            public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
            {
                if (context == null)
                {
                    throw new ArgumentNullException("context");
                }

                // Adding itself to BindingParameters lets the transport below find this encoding
                // element and use its encoder factory.
                context.BindingParameters.Add(this);
                return base.BuildChannelFactory<TChannel>(context);
            }

            /// <summary>
            /// Supports the channel shapes of the elements below it: a factory that picks the shape
            /// by asking (as Mono's does, duplex first) must get the transport's request channel.
            /// </summary>
            public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
            {
                return context.CanBuildInnerChannelFactory<TChannel>();
            }
        }

    }
}
