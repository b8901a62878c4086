// Stand-in for Nevron's helpers that stop a set of services and start again those that ran.
using System.Collections.Generic;
using System.Linq;

namespace Nevron.Dom
{
    public static class NServiceExtensions
    {
        /// <summary>Stops each service (null ones are skipped); returns whether each was running.</summary>
        public static bool[] PauseServices(this IEnumerable<INService> services)
        {
            return services.Select(service =>
            {
                var started = service?.IsStarted ?? false;
                service?.Stop();
                return started;
            }).ToArray();
        }

        public static void ResumeServices(this IEnumerable<INService> services, IEnumerable<bool> statuses)
        {
            foreach (var pair in services.Zip(statuses, (service, started) => new { service, started }).Where(pair => pair.started))
            {
                pair.service.Start();
            }
        }
    }
}
