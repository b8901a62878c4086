using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace ElreVio.DeviceModules.Models
{
    /// <summary>
    /// Представляет параметры настройки модуля M8ADAC.
    /// </summary>
    internal sealed class M8ADACParametersStructure : BaseModuleParameters
    {
        /// <summary>
        /// Предоставляет параметры для построения аналогового выхода M8ADAC. 
        /// </summary>
        public sealed class InputParameters
        {
            /// <summary>
            /// Fields are stored in the order the constructor receives them, one byte each for the
            /// first four and a float for each of the rest.
            /// </summary>
            private byte _in_m;
            private byte _typeSensor;
            private byte _dot;
            private byte _f_cnt;
            private float _f_tau;
            private float _ain_l;
            private float _ain_h;
            private float _a_0l;
            private float _a_1l;

            /// <param name="in_m">Номер(а) измерительного(ых) канала(ов), используем цифры 1,2… для обозначения.</param>
            /// <param name="typeSensor">Тип применяемого датчика.</param>
            /// <param name="dot">Dot(Decimal point adjust) – позиция запятой. Необходимо для того, чтобы получить определенное значение после запятой. Например, есть диапазон [0; 100], в данном случае dot = 0 - это позиция после запятой для числа 100.</param>
            /// <param name="fCnt">коэффициент цифрового фильтра  f_cnt.</param>
            /// <param name="fTau">Постоянная времени цифрового фильтра   f_tau(сек.). Отвечает за скорость косания штока датчика.</param>
            /// <param name="ainL">Начало диапазона шкалирования.</param>
            /// <param name="ainH">Конец диапазона шкалирования.</param>
            /// <param name="a0L">Нижняя граница диапазона измерения.</param>
            /// <param name="a1L">Верхняя граница диапазона измерения.</param>
            public InputParameters(byte in_m,
                byte typeSensor,
                byte dot,
                byte fCnt,
                float fTau,
                float ainL,
                float ainH,
                float a0L,
                float a1L)
            {
                _in_m = in_m;
                _typeSensor = typeSensor;
                _dot = dot;
                _f_cnt = fCnt;
                _f_tau = fTau;
                _ain_l = ainL;
                _ain_h = ainH;
                _a_0l = a0L;
                _a_1l = a1L;
            }

        }

        /// <summary>
        /// Предоставляет параметры конфигурации для M8ADAC.
        /// </summary>
        private class Parameters
        {
            /// <summary>
            /// Holds the initial output bytes and the per-input parameters that are passed to
            /// SizeOf.
            /// </summary>
            private InputParameters[] _inputParameterses;
            private byte[] _dIni;

            public Parameters(byte[] dIni, InputParameters[] inputParameterses)
            {
                _dIni = dIni;
                _inputParameterses = inputParameterses;
            }
        }

        #region Fields

        private uint _size;
        private readonly Parameters _parameters;

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализирует экземпляр <see cref="M8ADACParametersStructure"/>.
        /// </summary>
        public M8ADACParametersStructure(InputParameters[] inputParameters, byte[] dIni, IGeneratorFacade generatorFacade)
            : base(generatorFacade)
        {
            _parameters = new Parameters(dIni, inputParameters);
            // The size is computed for the generator's target architecture, so the same parameters
            // can give different sizes on different targets.
            _size = (uint)_parameters.SizeOf(generatorFacade.Architecture);
        }

        #endregion
    }
}
