/*
 * Turns a control into a format object with no children, typed by the repository's id for the
 * control's name. Its attributes come from the control's properties. A property is kept only when
 * its value is non-null and the repository has an attribute id for that control and property name.
 * Null results from AttributeFormatter, such as empty groups and empty variables, are then
 * dropped.
 */
namespace ElreVio.BinaryVisualizationFormat.Formatters;

using ElreVio.BinaryVisualizationFormat.Interfaces;
using GraphicInterfaces;
using OwenFormatTreePacker;
using System;
using System.Collections.Generic;
using System.Linq;

internal class ControlFormatter : IObjectFormatter<IControl>
{
    private readonly AttributeFormatter _attributeFormatter;
    /// <summary>
    /// private protected lets derived formatters in this assembly reuse the generator and
    /// repository alongside SelectAttributesFromProperties.
    /// </summary>
    private protected IIdGenerator _idGenerator;
    private protected IVisualizationTypesRepository _visualizationTypesRepository;

    public ControlFormatter(AttributeFormatter attributeFormatter, IIdGenerator idGenerator, IVisualizationTypesRepository visualizationTypesRepository)
    {
        _attributeFormatter = attributeFormatter ?? throw new ArgumentNullException(nameof(attributeFormatter));
        _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        _visualizationTypesRepository = visualizationTypesRepository ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
    }

    public FormatObject MakeFormattedObject(IControl controlElement)
    {
        IControl control = controlElement ?? throw new ArgumentNullException(nameof(controlElement));

        List<FormatAttribute> attributes = SelectAttributesFromProperties(control);
        return new FormatObject(new List<FormatObject>(), attributes,
            _visualizationTypesRepository.GetObjectTypeId(controlElement.Name), _idGenerator.GetNextId());
    }

    protected List<FormatAttribute> SelectAttributesFromProperties(IControl control)
    {
        // The repository check comes first, so AttributeFormatter asks GetAttributeTypeId only for
        // known names. Each property is cast to IFormatterType to choose Default or Enum
        // formatting; one that does not implement it throws InvalidCastException.
        return control.Properties.Where(p => p.Value != null).Where(p =>
        {
            return _visualizationTypesRepository.CanGetAttributeTypeId(control.Name, p.Name, out _);
        }).Select(p => _attributeFormatter.MakeFormattedAttribute(p, control.Name, ((IFormatterType)p).FormatterType))
            .Where(a => a != null).ToList();
    }
}
