/*
 * Decides whether a parameter applies by checking its declared dependency on another parameter's
 * value. It then checks recursively that the other parameter applies too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UniversalInputOutputModule.Models;

namespace UniversalInputOutputModule.Helper
{
    internal static class ParameterUsageFiltration
    {
        internal static Boolean ShouldParameterBeUsed(
            ParameterModel parameterToFilter,
            IEnumerable<ParameterModel> otherParameters,
            Func<String, TypeConverter> getTypeConverter)
        {
            var dependency = parameterToFilter.ParameterDescriptor.UsageDependsOn;
            if (dependency is null) return true;

            var parameters = otherParameters.ToList();
            // SingleOrDefault throws if two parameters share the dependency's name, and gives null
            // if none matches.
            var dependencyParameter = parameters.SingleOrDefault(p => p.ParameterDescriptor.Name == dependency.ParameterByName);

            // A missing dependency parameter, or one with no value, counts as fulfilled.
            if (dependencyParameter?.ParameterValue is null) return true;

            var converter = getTypeConverter(dependencyParameter.ParameterDescriptor.TypeName);
            // The required value is converted with the dependency parameter's type converter, so
            // that Equals compares values of that type.
            var dependencyValue = converter.ConvertFrom(dependency.UsableWhenValueIs);

            var isUsageDependencyFulfilled = dependency.ShouldBeEqual && dependencyParameter.ParameterValue.Equals(dependencyValue) ||
                                             !dependency.ShouldBeEqual && !dependencyParameter.ParameterValue.Equals(dependencyValue);

            // Both checks must hold, so in a chain A→B→C, A is usable only if every link is
            // satisfied.
            var isParentUsageDependencyFulfilled = ShouldParameterBeUsed(dependencyParameter, parameters, getTypeConverter);
            return isUsageDependencyFulfilled && isParentUsageDependencyFulfilled;
        }
    }
}
