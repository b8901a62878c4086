/*
 * Carries a model's parameter snapshots, type-proxy snapshot and fallback device index between
 * InputOutputModel and InputOutputStoreModel.
 */
namespace UniversalInputOutputModule.Models;

using System.Collections.Generic;
using System.Linq;

using Helper;

/// <summary>Представление параметров устройства в требуемом формате.</summary>
public sealed class InputOutputModelSnapshot
{
    internal List<ParameterModelSnapshot> Parameters { get; }
    internal ParameterTypeProxySnapshot ParameterTypeProxySnapshot { get; }
    internal int ParameterIndex { get; }

    internal InputOutputModelSnapshot(IEnumerable<ParameterModelSnapshot> parameters, ParameterTypeProxySnapshot parameterTypeProxySnapshot,
                                      int parameterIndex)
    {
        // ToList runs the incoming sequence once, so a lazy Select from CreateSnapshot captures
        // values now rather than on each later read.
        Parameters = parameters.ToList();
        ParameterTypeProxySnapshot = parameterTypeProxySnapshot;
        ParameterIndex = parameterIndex;
    }
}
