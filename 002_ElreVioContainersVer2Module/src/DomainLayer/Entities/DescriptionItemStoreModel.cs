/*
 * Keeps a named, non-empty collection of description node values for a container. The constructor
 * rejects a null name, removes duplicate values and throws if nothing is left.
 * ConcatenateNodeValues never changes the current instance; it builds a new model in which the
 * given value replaces any value for the same parameter and property. Equality and hashing both
 * depend on the name and on the order of the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.ValueObjects;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.ContainersVer2Module.DomainLayer.Entities
{
  [Serializable]
  public sealed class DescriptionItemStoreModel : IModelInfo, IContainerModel
  {
    private readonly List<DescriptionNodeValue> _descriptionItemValues;
    private readonly string _containerName;

    public string ContainerName
    {
      get { return _containerName; }
    }

    public DescriptionItemStoreModel(string containerName, IEnumerable<DescriptionNodeValue> nodeValues)
    {
      _containerName = containerName ?? throw new ArgumentNullException("containerName");
      // Distinct uses the values' own equality, so duplicates are removed before the emptiness
      // check, and an input made only of duplicates still leaves one item.
      _descriptionItemValues = nodeValues.Distinct().ToList();
      if (_descriptionItemValues.Count == 0)
        throw new InvalidOperationException();
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      return obj is DescriptionItemStoreModel && Equals((DescriptionItemStoreModel)obj);
    }

    private bool Equals(DescriptionItemStoreModel other)
    {
      // Order matters here, so the same values in a different order make two models unequal.
      return string.Equals(_containerName, other._containerName)
             && _descriptionItemValues.SequenceEqual(other._descriptionItemValues);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // The value hashes are combined in list order with a factor of 31, which matches the
        // order-sensitive equality, and the name hash is mixed in afterwards.
        return ((_descriptionItemValues != null
                  ? _descriptionItemValues.Aggregate(0, (hash, value) => hash*31 + (value != null ? value.GetHashCode() : 0))
                  : 0)*397)
               ^ (_containerName != null ? _containerName.GetHashCode() : 0);
      }
    }

    public static bool operator ==(DescriptionItemStoreModel left, DescriptionItemStoreModel right)
    {
      // The static object.Equals handles null on either side before it calls the override.
      return Equals(left, right);
    }

    public static bool operator !=(DescriptionItemStoreModel left, DescriptionItemStoreModel right)
    {
      return !Equals(left, right);
    }

    public IEnumerable<DescriptionNodeValue> GetValues()
    {
      return _descriptionItemValues;
    }

    public IContainerModel ConcatenateNodeValues(DescriptionNodeValue descriptionNodeValue)
    {
      // An identical value leaves the contents unchanged, but the method still returns a new
      // instance.
      if (_descriptionItemValues.Any(item => item.Equals(descriptionNodeValue)))
        return new DescriptionItemStoreModel(_containerName, _descriptionItemValues.ToList());

      var temp = GetValues().ToList();
      // Example: adding C(id 1, "name") to [A(id 1, "Name"), B(id 2)] removes A and gives [B, C],
      // so the replacing value moves to the end.
      var refItem = temp.FirstOrDefault(item => item.ParameterId == descriptionNodeValue.ParameterId
        && string.Equals(item.PropertyName, descriptionNodeValue.PropertyName, StringComparison.OrdinalIgnoreCase));
      if (refItem != null) temp.Remove(refItem);
      temp.Add(descriptionNodeValue);
      return new DescriptionItemStoreModel(_containerName, temp);
    }

    /// <summary>
    /// This flag is not serialized, so a deserialized model starts with false.
    /// </summary>
    [field: NonSerialized]
    public bool IsModified { get; set; }

    public IModelInfo ParentModelInfo
    {
      get { return null; }
    }

    public INodeContainer CreateNodeContainer(IModuleHost host)
    {
      throw new NotSupportedException();
    }

    public IList<IModelInfo> GetModelChildren()
    {
      throw new NotSupportedException();
    }

    public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
    {
      throw new NotSupportedException();
    }
  }
}
