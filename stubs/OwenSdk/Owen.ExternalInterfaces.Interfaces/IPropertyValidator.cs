// Stand-in for the IDE SDK's validator of a control element's property value (it may correct the value or throw).
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IPropertyValidator
    {
        void Validate(ref object value, IControlElement parent);
    }
}
