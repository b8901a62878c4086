// Stand-in for the IDE SDK's control element of a screen: its identity and properties.
using System;
using System.Collections.Generic;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IControlElement
    {
        Guid UniqueId { get; }

        IEnumerable<IElementProperty> GetElementProperties();

        void VerifyValue(ref object value, IPropertyValidator validator);
    }
}
