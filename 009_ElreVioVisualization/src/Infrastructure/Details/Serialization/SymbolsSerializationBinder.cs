using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Nevron.Diagram;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization
{
    /// <summary>
    /// Lets the binary formatter make only the types that the screens' data holds: those of this part, the SDK
    /// and the diagram library, the IDE's variables, and the framework's lists, dictionaries, Guid, Color and
    /// Bitmap of them. Any other type refuses the data before it is made.
    /// </summary>
    internal sealed class SymbolsSerializationBinder : SerializationBinder
    {
        private static readonly HashSet<Assembly> DataAssemblies = new HashSet<Assembly>(
            new[] { typeof(ScreenDevice), typeof(VariableType), typeof(NDrawingDocument) }
                .Select(type => type.Assembly));

        private static readonly HashSet<Type> FrameworkTypes = new HashSet<Type>
        {
            typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
            // The comparer that a dictionary keeps of its keys.
            EqualityComparer<char>.Default.GetType().GetGenericTypeDefinition(),
            typeof(Guid), typeof(Color), typeof(Bitmap)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException($"Type '{typeName}' is not allowed in the screens' data.");
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                return false;
            return type.IsPrimitive || type.IsEnum || type == typeof(string)
                || DataAssemblies.Contains(type.Assembly)
                || FrameworkTypes.Contains(type.IsGenericType ? type.GetGenericTypeDefinition() : type)
                || typeof(IVariableDescriptor).IsAssignableFrom(type);
        }
    }
}
