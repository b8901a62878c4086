/*
 * Collects the variables bound anywhere in a set of screens, from interactive element properties
 * and from variable-driven transitions. It then merges them into one entry per id, keeping the
 * widest access found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.BinaryVisualizationFormat
{
    internal static class VariablesExtractionExtensions
    {
        public static IEnumerable<VariableWithBindingInfo> SelectAllBindedVariables(this IList<IGraphicScreen> screens)
        {
            // Control bindings come before transition bindings, so after merging each id keeps the
            // position of its first occurrence.
            return screens.SelectControlsVariables().Concat(screens.SelectTransitionsVariables()).SelectUniqueVariablesWithBindingRules();
        }

        public static IEnumerable<VariableWithBindingInfo> SelectControlsVariables(
            this IEnumerable<IGraphicScreen> screens)
        {
            // A binding is read-write only when the control does not force its bindings read-only
            // and the property itself is a read-write binding. For example, a read-write property
            // on a control that forces read-only yields a read-only entry. Each Guid in a
            // property's VariablesIds becomes its own entry.
            return screens.SelectMany(
                    screen => screen.InteractiveElements,
                                (screen, control) => new
                                {
                                    screen,
                                    control,
                                    isReadWriteControl =
                                        !control.IsSetsVariableBindingToReadonly
                                })
                          .SelectMany(a => a.control.Properties.OfType<IVariableProperty>(),
                                    (a, variableProperty) => new
                                    {
                                        a,
                                        variableProperty,
                                        isReadWriteVariable = variableProperty.IsReadWriteBinding
                                    })
                            .SelectMany(a => a.variableProperty.VariablesIds,
                                    (a, variable) => new VariableWithBindingInfo(variable, a.a.isReadWriteControl && a.isReadWriteVariable));
        }

        public static IEnumerable<VariableWithBindingInfo> SelectTransitionsVariables(
            this IEnumerable<IGraphicScreen> screens)
        {
            // Variables that drive screen transitions are always marked read-write.
            return screens.SelectMany(s => s.Transitions)
                            .OfType<ITransitionByVariable>()
                            .Select(t => new VariableWithBindingInfo(t.Variable.Id, true));
        }

        public static IEnumerable<VariableWithBindingInfo> SelectUniqueVariablesWithBindingRules(this IEnumerable<VariableWithBindingInfo> variables)
        {
            // Entries whose id is Guid.Empty are dropped. For each remaining id, the first
            // read-write entry is kept, otherwise the first entry. So a variable that is read-only
            // on a control but also drives a transition comes out read-write.
            return variables.Where(v => v.Id != Guid.Empty).GroupBy(v => v.Id).Select(g => g.FirstOrDefault(v => v.IsReadWrite) ?? g.First());
        }
    }
}
