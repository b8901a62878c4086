/*
 * Holds the compiled networks keyed by number and turns each network's operations into bytes once,
 * at construction. Network lookups throw a CompilationException for an unknown number. GetCode and
 * GetCode32 read little-endian 16-bit and 32-bit words from a network's bytes, at a position given
 * as a pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage.Backend;

internal class ProgramCode
{
    /// <summary>
    /// Keeps the low 29 bits of a pointer as the byte index, so 0x20000010 gives 0x10.
    /// </summary>
    private const uint _maskPointerToIndex = 0x1FFFFFFF;

    private readonly IReadOnlyDictionary<int, PCodeNetwork> _numberToNetwork;
    private readonly IReadOnlyDictionary<int, byte[]> _networkToCode;

    public ProgramCode(IEnumerable<PCodeNetwork> networks)
    {
        // Duplicate network numbers make ToDictionary throw.
        _numberToNetwork = networks.ToDictionary(n => n.Number, n => n);
        _networkToCode = _numberToNetwork.ToDictionary(kvp => kvp.Key,
            kvp => kvp.Value.Operations.SelectMany(op => op.Emit()).ToArray());
    }

    public bool HasNetwork(int network) => _networkToCode.ContainsKey(network);

    public IEnumerable<PCodeNetwork> Networks => _numberToNetwork.Values;

    public byte[] SelectCodeFromNetwork(int networkNumber)
    {
        if (!_networkToCode.TryGetValue(networkNumber, out var code))
            throw new CompilationException(Resources.CompilerError_NetworkHasNotBeenCompiled.Format(networkNumber));
        return code;
    }

    public PCodeNetwork SelectNetwork(int networkNumber)
    {
        if (!_numberToNetwork.TryGetValue(networkNumber, out var code))
            throw new CompilationException(Resources.CompilerError_NetworkHasNotBeenCompiled.Format(networkNumber));
        return code;
    }

    public ushort GetCode(uint src, int network)
    {
        var index = (src & _maskPointerToIndex);
        // Indexes the dictionary directly, so an unknown network throws KeyNotFoundException here,
        // not CompilationException.
        var codeBytes = _networkToCode[network];
        // Bytes 12 80 starting at the index give 0x8012.
        var code = Convert.ToInt32(codeBytes[index + 1]) << 8 | Convert.ToInt32(codeBytes[index]);

        return Convert.ToUInt16(code);
    }

    public uint GetCode32(uint src, int network)
    {
        var index = (src & _maskPointerToIndex);
        var codeBytes = _networkToCode[network];
        // Bytes 01 02 03 04 from the index upward give 0x04030201.
        var code = Convert.ToUInt32(codeBytes[index + 3]) << 8;
        code = (code | Convert.ToUInt32(codeBytes[index + 2])) << 8;
        code = (code | Convert.ToUInt32(codeBytes[index + 1])) << 8;
        code |= Convert.ToUInt32(codeBytes[index]);

        return code;
    }
}
