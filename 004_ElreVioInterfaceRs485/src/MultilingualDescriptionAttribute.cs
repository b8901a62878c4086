/*
 * This description attribute for enums and their fields takes its text from the assembly resources
 * by key when the attribute is constructed.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace ElreVio.InterfaceRs485
{
    [AttributeUsage(System.AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class MultilingualDescriptionAttribute : DescriptionAttribute
    {
        private static readonly ResourceManager rm =
            new ResourceManager(typeof (Properties.Resources));


        /// <summary>
        /// A key that is missing from the resources gives a null description.
        /// </summary>
        public MultilingualDescriptionAttribute(string description)
            : base(rm.GetString(description))
        {
        }
    }
}
