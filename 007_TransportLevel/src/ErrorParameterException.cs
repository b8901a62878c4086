/*
 * Exception that carries a one-byte error code. Its Message is built from a resource format string
 * and that code, whatever message the base exception holds.
 */
using System;
using System.Runtime.Serialization;
using TransportLevel.Properties;

namespace TransportLevel
{
    [Serializable]
    public class ErrorParameterException : Exception
    {
        private byte _codeError;

        public byte CodeError
        {
            get
            {
                return _codeError;
            }
            set
            {
                _codeError = value;
            }
        }

        public ErrorParameterException(byte codeError)
        {
            _codeError = codeError;
        }

        /// <summary>
        /// The empty base message is never what callers see, because Message is overridden. Only
        /// the inner exception matters here.
        /// </summary>
        public ErrorParameterException(byte codeError, Exception inner) : base(string.Empty, inner)
        {
            _codeError = codeError;
        }

        protected ErrorParameterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override String Message
        {
            get
            {
                return string.Format(Resources.String6, _codeError);
            }
        }
    }
}
