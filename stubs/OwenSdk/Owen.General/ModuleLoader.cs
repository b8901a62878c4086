// Stand-in for the vendor library's loader of a plug-in class from an assembly file.
using System;
using System.Reflection;

namespace Owen.General
{
    public static class ModuleLoader
    {
        public static T Resolve<T>(string assemblyPath, string className) where T : class
        {
            var type = Assembly.LoadFrom(assemblyPath).GetType(className, true);
            return (T)Activator.CreateInstance(type);
        }
    }
}
