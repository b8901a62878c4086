// Stand-in for Nevron's service manager of a document: the services added to it, found by type.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram
{
    public class NServiceManager
    {
        private readonly List<INService> _services = new List<INService>();

        public IEnumerable<INService> Services => _services;

        public void AddService(INService service) => _services.Add(service);

        public INService GetServiceOfType(Type type) => _services.FirstOrDefault(type.IsInstanceOfType);
    }
}
