/*
 * Exception for a failed loader exchange that carries two version numbers beside the message.
 * LoaderProtocol.Decode throws it with both numbers read from a four-byte reply, and the
 * properties expose them to handlers.
 */
using System;
using System.Runtime.Serialization;
using TransportLevel.Properties;

namespace TransportLevel
{
    [Serializable]
    public class LoaderProtocolException : Exception
    {
        private ushort _loaderDeviceVersion;
        private ushort _loaderVersion;

        /// <summary>
        /// The setters let the versions be changed after construction. Nothing else in the class
        /// reads them, and Message does not include them.
        /// </summary>
        public ushort LoaderVersion
        {
            get
            {
                return _loaderVersion;
            }
            set
            {
                _loaderVersion = value;
            }
        }

        public ushort LoaderDeviceVersion
        {
            get
            {
                return _loaderDeviceVersion;
            }
            set
            {
                _loaderDeviceVersion = value;
            }
        }

        /// <summary>
        /// With no message given, the base Exception supplies its default message.
        /// </summary>
        public LoaderProtocolException(ushort loaderDeviceVersion, ushort loaderVersion)
        {
            _loaderDeviceVersion = loaderDeviceVersion;
            _loaderVersion = loaderVersion;
        }

        public LoaderProtocolException(String message, ushort loaderDeviceVersion, ushort loaderVersion) : base(message)
        {
            _loaderDeviceVersion = loaderDeviceVersion;
            _loaderVersion = loaderVersion;
        }

        /// <summary>
        /// Keeps an inner exception while still recording both versions.
        /// </summary>
        public LoaderProtocolException(String message, Exception inner, ushort loaderDeviceVersion,
                                       ushort loaderVersion) : base(message, inner)
        {
            _loaderDeviceVersion = loaderDeviceVersion;
            _loaderVersion = loaderVersion;
        }

        protected LoaderProtocolException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
