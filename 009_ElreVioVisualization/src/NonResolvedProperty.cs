/*
 * Stands in for a property that has no resolved description, using an empty name and the
 * NonResolvedType data type. Reading or writing Value and creating a snapshot all throw
 * ObjectNotResolvedException, so callers must check for this type before using it.
 */
using System;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Elements.ElementProperties;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Данный объект замещает ЧЗ при отсутствии описания класса устройства
    /// </summary>
    public sealed class NonResolvedProperty: BasePropertyElement
    {
        #region Constructors
        public NonResolvedProperty()
            :base(String.Empty, Owen.ProgrammableRelay.VariableType.NonResolvedType)
        { }        
        #endregion
        
        public override object Value
        {
            get
            {
                throw new ObjectNotResolvedException();
            }
            set
            {
                throw new ObjectNotResolvedException();
            }
        }

        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            throw new ObjectNotResolvedException();
        }
    }
}
