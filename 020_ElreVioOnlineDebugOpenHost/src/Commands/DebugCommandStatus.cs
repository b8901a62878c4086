/*
 * Status codes carried in the second response byte. No member has the value 5, and each command
 * decides which codes end it, retry it or fail it.
 */
namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public enum DebugCommandStatus : byte
    {
        Ok = 0,
        DeviceWasRestarted = 1,
        CommandNotExecuted = 2,
        InputBufferOverflow = 3,
        DataNotReady = 4,
        ProgramIsDisabled = 6,
        ProgramNotExist = 7,
        Unknown = 100
    }
}
