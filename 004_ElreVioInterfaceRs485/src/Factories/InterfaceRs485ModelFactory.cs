/*
 * Two stateless factories, each creating one kind of RS-485 interface model from the same slot,
 * host, node-container factory and parent info. Rs485InterfaceModuleFactory picks one of them by
 * type name.
 */
using System;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.InterfaceRs485.Factories
{
    [Serializable]
    sealed class OldInterfaceRs485ModelFactory : IInterfaceRs485ModelFactory
    {
        public BaseInterfaceRs485Model CreateInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo)
        {
            // Rs485InterfaceModuleFactory falls back to this type when the interface description
            // names no factory.
            return new OldInterfaceRs485Model(slotNumber, host, nodeContainerFactory, parentModelInfo);
        }
    }

    [Serializable]
    sealed class InterfaceRs485ModelFactory : IInterfaceRs485ModelFactory
    {
        public BaseInterfaceRs485Model CreateInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory, IModelInfo parentModelInfo)
        {
            return new InterfaceRs485Model(slotNumber, host, nodeContainerFactory, parentModelInfo);
        }
    }
}
