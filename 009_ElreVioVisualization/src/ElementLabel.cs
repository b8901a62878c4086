/*
 * Defines a static text label element for the display diagram. The constructors and FromSnapshot
 * create the rendering and size it from the Length property. AttachToEvents redraws when the text
 * or length changes. GetVisualObject encodes the text in the display's code page, cuts it to
 * Length bytes and emits a single label visual object at the element's coordinates. GetState and
 * SetState save and restore the text around the base state in mirrored stack order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Properties;
using Resources = ElreVio.Visualization.Properties.Resources;

namespace ElreVio.Visualization
{
    [Serializable]
    public sealed class ElementLabel : ControlElement
    {
        internal const string TypeName = nameof(ElementLabel);

        internal const string PropertyText = "Text";

        public ElementLabel() { } //For correct deserialization

        /// <summary>
        /// Sets group name and title from resources, creates the rendering, then sizes it from the
        /// Length property.
        /// </summary>
        public ElementLabel(DisplayBaseRendering display, IEnumerable<PropertyElementFactory> properties)
            : base(display, properties)
        {
            _groupName = Resources.String3;
            _title = Resources.String16;

            _rendering = new LabelRendering(this);

            BasePropertyElement result = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(result.Value));
        }

        /// <summary>
        /// Rebuilds from a snapshot without setting group name or title; FromSnapshot attaches the
        /// handlers afterwards.
        /// </summary>
        private ElementLabel(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering) : base(snapshot, displayRendering)
        {
            _rendering = new LabelRendering(this);

            BasePropertyElement result = GetProperty(PropertyLength);
            SetCountSymbols(Convert.ToInt32(result.Value));
        }

        /// <summary>
        /// Style first, then the snapshot's primitives, then event handlers last.
        /// </summary>
        internal static ElementLabel FromSnapshot(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
        {
            var result = new ElementLabel(snapshot, displayRendering);
            result.InitializeStyle(EditorPaletteUIStyle.AbilityMask);
            result.InitializePrimitivesBySnapshot(snapshot.ElementSnapshot);
            result.AttachToEvents();
            return result;
        }

        public override NMaster CreateMaster()
        {
            _display.Draw(_rendering);
            InitializeStyle(EditorPaletteUIStyle.AbilityMask);
            return new NMaster(this, NGraphicsUnit.Pixel, _title, Resources.String17);
        }

        protected override void AttachToEvents()
        {
            base.AttachToEvents();

            GetProperty(PropertyText).ValueChanged += OnPropertyValueChanged;
            GetProperty(PropertyLength).ValueChanged += OnSymbolCountChanged;
        }

        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            BasePropertyElement coordinateX = GetProperty(PropertyCoordinateX);
            BasePropertyElement coordinateY = GetProperty(PropertyCoordinateY);
            BasePropertyElement text = GetProperty(PropertyText);
            BasePropertyElement length = GetProperty(PropertyLength);
            // The cut counts encoded bytes, not characters: with Length 4, "Hello" becomes "Hell";
            // text shorter than Length is kept whole.
            IEnumerable<byte> temp = Encoding.GetEncoding(_display.DisplayDescriptor.CodePage)
                .GetBytes(text.Value.ToString()).Take(Convert.ToInt32(length.Value));

            yield return new LabelVisualObject(
                BasePropertyElement.GetBinding(VisualVariableID.LabelString, temp.ToArray(),
                    VariableType.String, buildingFacade),
                coordinateX.GetBinding(VisualVariableID.CoordinateX, buildingFacade),
                coordinateY.GetBinding(VisualVariableID.CoordinateY, buildingFacade)
            );
        }

        /// <summary>
        /// The copy gets a new rendering bound to itself.
        /// </summary>
        public override object Clone()
        {
            var result = (ElementLabel)base.Clone();
            result._rendering = new LabelRendering(result);

            return result;
        }

        /// <summary>
        /// Reports false without reading the program items.
        /// </summary>
        protected override bool UpdateFromVariable(IEnumerable<Owen.Compiling.ProgramItem> programItems)
        {
            return false;
        }

        /// <summary>
        /// The text goes on top of the base state; SetState pops it first, then lets the base
        /// restore the rest.
        /// </summary>
        public override void GetState(Stack<object> stack)
        {
            base.GetState(stack);

            BasePropertyElement propText = GetProperty(PropertyText);
            stack.Push(propText.Value);
        }

        public override void SetState(Stack<object> stack)
        {
            BasePropertyElement propText = GetProperty(PropertyText);
            propText.Value = stack.Pop();
            base.SetState(stack);
        }
    }
}
