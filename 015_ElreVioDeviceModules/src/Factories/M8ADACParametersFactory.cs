/*
 * Turns flat lists of input and output parameters into an M8ADACParametersStructure. Parameters
 * are grouped by Index, so each group stands for one channel. Each input channel needs nine named
 * values and each output channel needs one. All values are read through GetParameterValue and
 * converted to byte or float. A missing name throws InvalidOperationException, which stops the
 * whole build.
 */
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.LowLevelStructures;
using ElreVio.DeviceModules.Models;

namespace ElreVio.DeviceModules.Factories
{
    /// <summary>
    /// Фабрика параметров конфигурации, собранных в СУ
    /// </summary>
    [System.Serializable]
    internal sealed class M8ADACParametersFactory : IDeviceModuleParametersFactory
    {
        #region Implementation of IDeviceModuleParametersFactory

        /// <summary>
        /// Сделать объект с параметрами конфигурации модуля
        /// </summary>
        /// <param name="inputParameters">Конфигурация входов</param>
        /// <param name="outputParameters">Конфигурация выходов</param>
        /// <param name="generatorFacade">Фасад.Генератор кода управляющих программ</param>
        /// <returns>Объект с параметрами конфигурации модуля</returns>
        public BaseModuleParameters CreateModuleParameters(IEnumerable<IParameter> inputParameters, IEnumerable<IParameter> outputParameters, IGeneratorFacade generatorFacade)
        {
          // GroupBy keeps groups in the order in which each Index first appears, not sorted:
          // parameters with indexes 2, 0, 2, 0 give the channel for 2 first, then the one for 0.
          // Empty input or output lists give empty arrays.
          return new M8ADACParametersStructure(inputParameters.ToList().GroupBy(item => item.Index).Select(item =>
            new M8ADACParametersStructure.InputParameters(
                        System.Convert.ToByte(GetParameterValue("in.m", item)), System.Convert.ToByte(GetParameterValue("in-t", item)),
                        System.Convert.ToByte(GetParameterValue("dot", item)), System.Convert.ToByte(GetParameterValue("F.Cnt", item)),
                        System.Convert.ToSingle(GetParameterValue("F.tAu", item)), System.Convert.ToSingle(GetParameterValue("Ain.L", item)),
                        System.Convert.ToSingle(GetParameterValue("Ain.H", item)), System.Convert.ToSingle(GetParameterValue("A.0L", item)),
                        System.Convert.ToSingle(GetParameterValue("A.1L", item)))).ToArray(),
                        outputParameters.GroupBy(item => item.Index).Select(item =>
                System.Convert.ToByte(GetParameterValue("d.ini", item))).ToArray(), generatorFacade);
        }

        #endregion

        /// <summary>
        /// Получить значение параметра
        /// </summary>
        /// <param name="parameterName">Имя параметра</param>
        /// <param name="parameters">Коллекция параметров</param>
        /// <returns>Значение параметра</returns>
        private static string GetParameterValue(string parameterName, IEnumerable<IParameter> parameters)
        {
            // Names are matched without regard to case, so "IN.M" matches "in.m". If a group holds
            // several parameters with the same name, only the first is used.
            var result = parameters.FirstOrDefault(item =>
            string.Equals(item.Name, parameterName, System.StringComparison.InvariantCultureIgnoreCase));
            // The exception message is just the name of the missing parameter.
            if (result == null)
                throw new System.InvalidOperationException(parameterName);
            // The raw string is returned, and the caller converts it. A null value becomes 0 in
            // Convert.ToByte and Convert.ToSingle.
            return result.Value;
        }
    }
}
