using System;
using System.IO.Ports;
using System.Linq;
using Devices;
using TransportLevel;
using TransportLevel.Converters;

namespace Examples
{
    /// <summary>
    /// 007: each converter out to device bytes and back, one loader frame checked, and one request sent
    /// through RequestResponseCommunication over a pseudo-terminal to the loader stand-in.
    /// Usage: transport [payload bytes in hex, e.g. 01A2FF]
    /// </summary>
    internal static class TransportExample
    {
        public static int Run(string[] args)
        {
            // values and types are parallel arrays of the same length. null pairs with void, and
            // the DateTime pairs with TypeRealTime.
            var values = new object[] { "Relay-1", (ushort) 65000, (byte) 200, (sbyte) -5, 4000000000u, -123456, 3.5f, (short) -2, null,
                new DateTime(2024, 5, 17, 13, 45, 30) };
            var types = new[] { typeof(string), typeof(ushort), typeof(byte), typeof(sbyte), typeof(uint), typeof(int), typeof(float), typeof(short),
                typeof(void), typeof(TypeRealTime) };
            for (var i = 0; i < types.Length; i++)
            {
                var converter = Converters.GetValueConverterByType(types[i]);
                var bytes = converter.ConvertFrom(values[i]).ToArray();
                Console.WriteLine($"{types[i].Name,-12} {values[i],-20} -> {BitConverter.ToString(bytes),-24} -> {converter.ConvertTo(bytes)}");
            }

            // This is the same hex parsing as the debug example: an odd trailing digit is dropped.
            var payload = args.Length > 0 ? Enumerable.Range(0, args[0].Length / 2).Select(i => Convert.ToByte(args[0].Substring(2 * i, 2), 16)).ToArray()
                : new byte[] { 0x01, 0xA2, 0xFF };
            var frame = LoaderProtocol.Encode(payload).ToArray();
            Console.WriteLine("Loader frame: " + BitConverter.ToString(frame));

            // Disposing the terminal comes after ClosePort in the finally block.
            using (var line = new PseudoTerminal())
            {
                new LoaderDevice(line);
                // ReadTimeout is in milliseconds.
                var port = new SerialPort(line.SlavePath, 115200) { ReadTimeout = 1000 };
                var communication = new RequestResponseCommunication(port);
                communication.OpenPort();
                try
                {
                    var reply = communication.Transmite(frame, 85);
                    Console.WriteLine("Reply: " + BitConverter.ToString(reply.ToArray()));
                    LoaderProtocol.Decode(reply);
                    Console.WriteLine("The loader accepted the frame.");
                }
                catch (LoaderProtocolException e)
                {
                    Console.WriteLine($"{e.Message} (device loader {e.LoaderDeviceVersion:X4}, loader {e.LoaderVersion:X4})");
                }
                finally
                {
                    communication.ClosePort();
                }
            }
            return 0;
        }
    }
}
