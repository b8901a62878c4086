/*
 * Serial-port transmitter for strict request and reply. Transmite clears pending input and writes
 * the whole frame. It then reads byte by byte into a reusable buffer until the end byte arrives,
 * the buffer fills, or a read times out. OpenPort must be called first, and every call shares the
 * one buffer.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using TransportLevel.Properties;

namespace TransportLevel {
    public class RequestResponseCommunication : ITransmitter {
        private readonly SerialPort _serialPort;
        /// <summary>
        /// The buffer's length caps a reply at 128 bytes unless InBufferSize changes it.
        /// </summary>
        private byte[] _dataRead;

        public int InBufferSize {
            get {
                return _dataRead.Length;
            }
            set {
                // Replaces the buffer rather than resizing it. A size of 0 makes every read end in
                // IndexOutOfRangeException.
                _dataRead = new byte[value];
            }
        }

        public SerialPort SerialPort {
            get {
                return _serialPort;
            }
        }

        public RequestResponseCommunication(SerialPort serialPort) {
            _serialPort = serialPort;
            _dataRead = new byte[128];
        }

        public void OpenPort() {
            _serialPort.Open();
        }

        public void ClosePort() {
            if (_serialPort.IsOpen) {
                _serialPort.Close();
            }
        }

        public IList<byte> Transmite(IEnumerable<byte> dataSend, byte endByte) {
            if (!_serialPort.IsOpen) {
                throw new InvalidOperationException(Resources.String1);
            }
            // Drops leftover input so bytes from an earlier exchange are not read as this reply.
            _serialPort.DiscardInBuffer();
            WriteToPort(dataSend);
            var dataRead = ReadFromPort(endByte);
            if (dataRead.Count > 0) {
                Thread.Sleep(2);
            }
            return dataRead;
        }

        public void RegisterLazyAction(Action action) {
            throw new NotSupportedException();
        }

        private void WriteToPort(IEnumerable<byte> dataSend) {
            var buff = dataSend.ToArray();
            _serialPort.Write(buff, 0, buff.Length);
        }

        /// <summary>
        /// A timeout is not an error here: whatever has arrived, possibly nothing, is returned. A
        /// full buffer without the end byte throws IndexOutOfRangeException to the caller.
        /// </summary>
        private IList<byte> ReadFromPort(byte endByte) {
            var numOfBytesRead = 0;
            try {
                while (numOfBytesRead < _dataRead.Length) {
                    numOfBytesRead += _serialPort.Read(_dataRead, numOfBytesRead, 1);
                    // The end byte itself is kept in the result.
                    if (_dataRead[numOfBytesRead - 1] == endByte) {
                        return ExtractData(_dataRead, numOfBytesRead);
                    }
                }
                throw new IndexOutOfRangeException();
            }
            catch (TimeoutException) {}
            return ExtractData(_dataRead, numOfBytesRead);
        }

        private static IList<byte> ExtractData(IEnumerable<byte> readingData, int size) {
            // Copies the bytes out so the returned list does not change when the shared buffer is
            // reused.
            return size > 0 ? readingData.Take(size).ToArray() : new byte[0];
        }
    }
}
