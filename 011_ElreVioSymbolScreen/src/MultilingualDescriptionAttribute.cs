using System;
using System.ComponentModel;
using System.Resources;

namespace ElreVio.SymbolScreen
{
    /// <summary>
    /// A description read from this assembly's Resources by key (the same attribute as in
    /// InterfaceRs485, which is another assembly).
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class MultilingualDescriptionAttribute : DescriptionAttribute
    {
        private static readonly ResourceManager rm = new ResourceManager(typeof(Properties.Resources));

        public MultilingualDescriptionAttribute(string description)
            : base(rm.GetString(description))
        {
        }
    }
}
