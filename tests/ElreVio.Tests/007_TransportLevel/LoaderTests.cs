using System;
using System.IO.Ports;
using System.Linq;
using Devices;
using TransportLevel;
using Xunit;

namespace ElreVio.Tests.TransportLevel
{
    public class LoaderTests
    {
        [Fact]
        public void EncodeWrapsThePayloadInNibbleCharactersAndEndsWithLineFeed()
        {
            Assert.Equal(new byte[] { (byte) '#', (byte) 'G', (byte) 'H', (byte) 'Q', (byte) 'I', 10 }, LoaderProtocol.Encode(new byte[] { 0x01, 0xA2 }));
        }

        [Fact]
        public void DecodeAcceptsOnlyTheSuccessByte()
        {
            // 85 is the one reply that passes.
            LoaderProtocol.Decode(new byte[] { 85 });

            // Four bytes carry two versions, high byte first: 0x01 0x02 gives 0x0102, and 0x01
            // 0x03 gives 0x0103.
            var failure = Assert.Throws<LoaderProtocolException>(() => LoaderProtocol.Decode(new byte[] { 0x01, 0x02, 0x01, 0x03 }));
            Assert.Equal(0x0102, failure.LoaderDeviceVersion);
            Assert.Equal(0x0103, failure.LoaderVersion);
            Assert.False(string.IsNullOrEmpty(failure.Message));
            // Any other length is not supported.
            Assert.Throws<NotSupportedException>(() => LoaderProtocol.Decode(new byte[] { 1, 2 }));
        }

        [Fact]
        public void RequestGetsTheDeviceReplyOverTheSerialLine()
        {
            using (var line = new PseudoTerminal())
            {
                var device = new LoaderDevice(line);
                // The timeout bounds the wait when the device does not answer.
                var communication = new RequestResponseCommunication(new SerialPort(line.SlavePath) { ReadTimeout = 2000 });
                communication.OpenPort();
                try
                {
                    var reply = communication.Transmite(LoaderProtocol.Encode(new byte[] { 0x10, 0x20 }), 85);

                    Assert.Equal(new byte[] { 85 }, reply);
                    // The device holds the payload without its framing.
                    Assert.Equal(new byte[] { 0x10, 0x20 }, device.Received.Single());
                }
                finally
                {
                    // Closed in finally so the terminal can be disposed even when an assertion
                    // fails.
                    communication.ClosePort();
                }
            }
        }

        [Fact]
        public void ClosedPortRefusesToTransmit()
        {
            // The port is never opened, so transmitting fails before any I/O.
            var communication = new RequestResponseCommunication(new SerialPort("/dev/null"));

            var error = Assert.Throws<InvalidOperationException>(() => communication.Transmite(new byte[] { 1 }, 10));
            Assert.False(string.IsNullOrEmpty(error.Message));
        }
    }
}
