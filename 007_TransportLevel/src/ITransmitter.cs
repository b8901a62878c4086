/*
 * Contract for a link that opens and closes a port and sends bytes, returning the reply for a
 * given end byte.
 */
using System;
using System.Collections.Generic;

namespace TransportLevel
{
    public interface ITransmitter
    {
        void OpenPort();
        void ClosePort();
        IList<byte> Transmite(IEnumerable<byte> dataSend, byte endByte);
        void RegisterLazyAction(Action action);
    }
}
