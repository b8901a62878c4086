/*
 * Converts between the serializable store models and the live models, with one From and one To
 * overload for each element kind. The From overloads rebuild live models, mostly through a
 * snapshot object. The To overloads go the other way: they take a snapshot of the model, or pass
 * the model itself for the dynamic and parameter kinds, and hand it to the store model's own From
 * factory.
 */
using System;
using System.Linq;
using ElreVio.InputOutputModule.Models;
using ElreVio.InputOutputModule.Serialization;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace ElreVio.InputOutputModule
{
	sealed class InputOutputTranslator
    {
        internal static AnalogInputModel From(AnalogInputStoreModel storeModel)
        {
            var snapshot = new AnalogInputModelSnapshot(storeModel.ParameterIndex, storeModel.Filter, storeModel.Level0, storeModel.Level1, 
                storeModel.WorkMode, storeModel.SensorType, storeModel.LowLimit, storeModel.HighLimit, storeModel.DotValue, storeModel.Comment);
            return new AnalogInputModel(snapshot);
        }
        internal static DiscreteInputModel From(DiscreteInputStoreModel storeModel)
        {
            var snapshot = new DiscreteInputModelSnapshot(storeModel.Filter, storeModel.Comment, storeModel.ParameterIndex, storeModel.IsFilter);
            return new DiscreteInputModel(snapshot);
        }
        internal static DynamicInputOutputModel From(DynamicInputOutputStoreModel storeModel, IModelDeserializable<IContainerInputOutputParameterDescription> deserializator)
        {
            // A deserializer is required because each stored parameter keeps its description only
            // as SerializedParameterDescription, and this object is what turns it back into a
            // description.
            if(deserializator == null)
                throw new ArgumentNullException(nameof(deserializator));

            // Select is deferred, so each description is deserialized and its stored Value
            // assigned only when the sequence is enumerated.
            var parameterModels = storeModel.ParameterModels.Select(item => new ParameterModel(deserializator.Deserialize(item.SerializedParameterDescription)) { ParameterValue = item.Value });
            return new DynamicInputOutputModel(parameterModels, From(storeModel.InputOutputIdentificator)) { Comment = storeModel.Comment };
        }

        static InputOutputIdentificator From(InputOutputIdentificatorStoreModel storeModel) => new InputOutputIdentificator(storeModel.ParameterId, storeModel.VariableIndex);

		/// <summary>
		/// Copies the stored output mode, PWM period and minimum impulse onto a model created from
		/// the parameter index. The store names differ from the model names: OutputMode maps to
		/// DiscreteMode, PwmPeriod to PeriodPwm and PwmMinImpulse to MinImpulsePwm.
		/// </summary>
		internal static PwmAnalogOutputModel From(PwmAnalogOutputStoreModel storeModel) => new PwmAnalogOutputModel(storeModel.ParameterIndex) { DiscreteMode = storeModel.OutputMode, PeriodPwm = storeModel.PwmPeriod, MinImpulsePwm = storeModel.PwmMinImpulse };
        internal static AnalogInputStoreModel To(AnalogInputModel model) => AnalogInputStoreModel.From(model.CreateSnapshot());
        internal static DiscreteInputStoreModel To(DiscreteInputModel model) => DiscreteInputStoreModel.From(model.CreateSnapshot());
        internal static DynamicInputOutputStoreModel To(DynamicInputOutputModel model) => DynamicInputOutputStoreModel.From(model);
        internal static PwmAnalogOutputStoreModel To(PwmAnalogOutputModel model) => PwmAnalogOutputStoreModel.From(model.CreateSnapshot());
        internal static ParameterStoreModel To(ParameterModel model) => ParameterStoreModel.From(model);
    }
}
