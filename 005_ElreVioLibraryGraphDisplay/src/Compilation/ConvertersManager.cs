using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;

namespace ElreVio.LibraryGraphDisplay.Compilation
{
    /// <summary>
    /// Turns the values of the controls' properties into the device's bytes (little-endian; a text in the
    /// device's code page, ended by a zero; a variable as its id in the build).
    /// </summary>
    [Serializable]
    internal sealed class ConvertersManager
    {
        private readonly int _codePage;

        public ConvertersManager(DeviceEditorConfiguration configuration) => _codePage = configuration.CodePage;

        public Dictionary<Type, Func<object, IPackerFacade, byte[]>> Converters => new Dictionary<Type, Func<object, IPackerFacade, byte[]>>
        {
            { typeof(IVariable), (v, f) => BitConverter.GetBytes(f.GetVariableId(((IVariable)v).Id)) },
            { typeof(string), (v, f) => System.Text.Encoding.GetEncoding(_codePage).GetBytes(v + "\0") },
            { typeof(byte), (v, f) => new[] { Convert.ToByte(v) } },
            { typeof(bool), (v, f) => new[] { Convert.ToByte(v) } },
            { typeof(ushort), (v, f) => BitConverter.GetBytes(Convert.ToUInt16(v)) },
            { typeof(uint), (v, f) => BitConverter.GetBytes(Convert.ToUInt32(v)) },
            { typeof(float), (v, f) => BitConverter.GetBytes(Convert.ToSingle(v)) },
        };
    }
}
