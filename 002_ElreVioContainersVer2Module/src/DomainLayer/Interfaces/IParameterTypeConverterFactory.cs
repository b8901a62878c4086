/*
 * Declares a factory that returns a TypeConverter for a parameter, chosen from the given data type
 * and the parameter itself.
 */
using System.ComponentModel;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.ValueObjects;


namespace ElreVio.ContainersVer2Module.DomainLayer.Interfaces
{
    /// <summary>
    /// Фабрика типизированных конверторов из SCSV
    /// </summary>
    public interface IParameterTypeConverterFactory
    {
        TypeConverter GetTypeConverter(DataType typeValue, Parameter parameter);
    }
}
