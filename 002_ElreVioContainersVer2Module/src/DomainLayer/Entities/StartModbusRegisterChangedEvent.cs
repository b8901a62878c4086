/*
 * Domain event carrying the unique ids of parameters whose start Modbus register was rewritten.
 */
using Owen.General;
using System.Collections.Generic;
using System.Linq;
namespace ElreVio.ContainersVer2Module.DomainLayer.Entities
{
    public sealed class StartModbusRegisterChangedEvent : DomainEvent
    {
        public int[] ParameterUniqueIdentificators { get; }

        internal StartModbusRegisterChangedEvent(IEnumerable<int> parameterUIds)
        {
            // ToArray snapshots the ids, so a lazy query passed in is evaluated once, at
            // construction.
            ParameterUniqueIdentificators = parameterUIds.ToArray();
        }
    }
}
