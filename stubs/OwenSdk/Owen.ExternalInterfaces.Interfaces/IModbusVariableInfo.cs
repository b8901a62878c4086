// Stand-in for the IDE SDK's Modbus data of a variable for the program builder.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModbusVariableInfo
    {
        byte GetReadFunction();

        byte GetWriteFunction();

        uint GetRegisterNumber();

        int GetRegisterCount();
    }
}
