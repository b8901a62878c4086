/*
 * Formats the variables into one attribute-less collection object whose children are the formatted
 * variables in input order. The collection's type id is resolved by name from the types
 * repository, and its instance id comes from the generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class VariablesCollectionFormatter : IObjectFormatter<IEnumerable<IVariable>>
    {
        private readonly IObjectFormatter<IVariable> _formatter;
        private readonly IVisualizationTypesRepository _idRepository;
        private readonly IIdGenerator _idGenerator;

        public VariablesCollectionFormatter(IObjectFormatter<IVariable> formatter,IVisualizationTypesRepository idRepository,IIdGenerator idGenerator)
        {
            _formatter = formatter ?? throw new ArgumentNullException(nameof(formatter));
            _idRepository = idRepository ?? throw new ArgumentNullException(nameof(idRepository));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
        }

        public FormatObject MakeFormattedObject(IEnumerable<IVariable> variables)
        {
            // Every variable is formatted here, once, before the collection's id is requested. A
            // null sequence makes Select throw ArgumentNullException.
            var formattedVariables = variables.Select(_formatter.MakeFormattedObject).ToList();
            // The "VarCollection" type name has to be known to the repository. Whatever
            // GetObjectTypeId does for unknown names decides the outcome here.
            return new FormatObject(formattedVariables, new List<FormatAttribute>(), _idRepository.GetObjectTypeId("VarCollection"), _idGenerator.GetNextId());
        }
    }
}
