// Stand-in for the IDE SDK's state of a paused service (whether it ran), to resume it as it was.
namespace Owen.ExternalInterfaces
{
    public struct ServiceStatus
    {
        public ServiceStatus(bool wasStarted)
        {
            WasStarted = wasStarted;
        }

        public bool WasStarted { get; }
    }
}
