/*
 * Defines the abstract diagram shape that all screen elements derive from. It holds the element's
 * title, group name, desired size, display rendering and element rendering, and rebuilds its child
 * primitives in Redraw by passing the element rendering to the display. It converts to and from
 * ElementSnapshot by mapping text and custom-path primitives in both directions. It also saves and
 * restores desired size and bounds on a stack for state mementos. Mouse enter and leave show and
 * clear a title tooltip on each ScreenDrawingView of the drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ElreVio.Visualization.Elements.Elements.Primitives;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;

namespace ElreVio.Visualization
{
    [Serializable]
    public abstract class BaseElement: NCompositeShape, IMementoOriginator, ILibraryElement
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized element has null decorators until the
        /// property is set again.
        /// </summary>
        [NonSerialized]
        private BaseElementDecorator decorators;

        /// <summary>
        /// Size of one character cell: text renderings put character i at Location.X + i * 40 in a
        /// 40 by 60 box, and the text-display border is drawn 60 high.
        /// </summary>
        internal const float SymbolWidth = 40f;
        internal const float SymbolHeight = 60f;

        protected NSizeF _desireSize;
        protected string _groupName;
        protected string _title;
        protected DisplayBaseRendering _display;
        protected ElementBaseRendering _rendering;

        internal ElementBaseRendering ElementRendering 
        { 
            get { return _rendering; } 
        }

        internal DisplayBaseRendering Display 
        { 
            get { return _display; } 
        }

        public string Title
        {
            // Appends the numeric Id to the stored title, so title "Input" with Id 3 gives
            // "Input3"; the tooltip uses the bare _title instead.
            get { return _title + Id.ToString(); }
        }

        internal BaseElementDecorator Decorators
        {
            get { return decorators; }
            set { decorators = value; }
        }

        public abstract NMaster CreateMaster();

        public abstract void OnInsertedToDocument(ScreenDrawingDocument document);

        public abstract void SetSymbolCountFromBounds(NRectangleF newBounds);

        public NSizeF DesireSize
        {
            get { return _desireSize; }
            set { _desireSize = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
        }

        protected BaseElement(DisplayBaseRendering display) : base()
        {
            _display = display;
        }

        protected BaseElement() : base() { }

        protected BaseElement(ElementSnapshot snapshot, DisplayBaseRendering displayRendering) 
            : base()
        {
            // Looks up a non-public instance field declared on NDiagramElement and writes the
            // snapshot's UniqueId into it; if the lookup fails, the constructor throws rather than
            // build an element without that id.
            var fieldInfo = typeof(NDiagramElement).GetField("l1l11lIIlI", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo == null)
            {
                throw new InvalidOperationException();
            }
            fieldInfo.SetValue(this, snapshot.UniqueId);
            _groupName = snapshot.GroupName;
            _desireSize = snapshot.DesireSize;
            _title = snapshot.Title;
            _display = displayRendering;
        }

        public ElementSnapshot CreateElementSnapshot()
        {
            // Select is lazy, so primitives are converted only when ElementSnapshot enumerates the
            // sequence, and any primitive that is neither text nor custom path throws
            // NotSupportedException at that point.
            return new ElementSnapshot(UniqueId,
                                       _groupName,
                                       _title,
                                       _desireSize,
                                       Primitives.Nodes.Select<NDiagramElement, BasePrimitiveSnapshot>(item =>
                                       {
                                           switch (item)
                                           {
                                               case NTextPrimitive textPrimitive:
                                                   return new TextPrimitiveSnapshot(textPrimitive.Text, textPrimitive.Location.X, textPrimitive.Location.Y, textPrimitive.Width, textPrimitive.Height);
                                               case NCustomPath customPath:
                                                   return new CustomPathPrimitiveSnapshot(customPath.Points, customPath.lIl1II111I);
                                               default:
                                                   throw new NotSupportedException();
                                           }
                                       }));
        }

        internal virtual void UpdateCoordinates()
        { }

        public void Redraw()
        {
            // Drawing must be set, because a null drawing gives a null cast here and the method
            // throws.
            var drawing = (NDocument) Drawing;
            if (drawing == null)
            {
                throw new InvalidOperationException();
            }
            // The history manager and the modified service are each paused only while the display
            // rebuilds the primitives, then resumed; ModifiedService gets back the status returned
            // by PauseEx.
            var historyManager = (HistoryManager)drawing.GetServiceOfType(typeof(HistoryManager));
            bool isHistoryManagerEnabled = historyManager != null;
            if (isHistoryManagerEnabled)
            {
                historyManager.Pause();
            }
            var modifiedService = (ModifiedService)drawing.GetServiceOfType(typeof(ModifiedService));
            // With no ModifiedService, default(ServiceStatus) is kept and the null-conditional
            // calls skip both the pause and the resume.
            var serviceStatus = modifiedService?.PauseEx() ?? default(ServiceStatus);
            _display.Draw(_rendering);
            modifiedService?.ResumeEx(serviceStatus);
            if (isHistoryManagerEnabled)
            {
                historyManager.Resume();
            }
        }

        internal virtual NCommand[] GetContextMenuCommands()
        {
            return new NCommand[0];
        }

        public override void OnMouseEnter(NViewEventArgs e)
        {
            base.OnMouseEnter(e);

            var drawing = Drawing;
            if (drawing == null)
            {
                return;
            }

            foreach (var view in from item in drawing.Views.OfType<ScreenDrawingView>() select item)
            {
                // Angle brackets in the title are escaped before it is wrapped in bold tags, so
                // the title "A<B" shows as "<b>A&lt;B</b>".
                view.Host.SetTooltipElement(view, "<b>" + _title.Replace("<", "&lt;").Replace(">", "&gt;") + "</b>", null);
            }
        }

        public override void OnMouseLeave(NViewEventArgs e)
        {
            base.OnMouseLeave(e);

            var drawing = Drawing;
            if (drawing == null)
            {
                return;
            }
    
            foreach (var view in from item in drawing.Views.OfType<ScreenDrawingView>() select item)
            {
                view.Host.ResetTooltipElement();
            }
            
        }

        /// <summary>
        /// Desired size goes in first and bounds on top; SetState pops in reverse order, so an
        /// override that pushes more values after base must pop them before calling base.SetState.
        /// </summary>
        public virtual void GetState(Stack<object> stack)
        {
            stack.Push(_desireSize);
            stack.Push(Bounds);
        }

        public virtual void SetState(Stack<object> stack)
        {
            Bounds = (NRectangleF)stack.Pop();
            _desireSize = (NSizeF)stack.Pop();
        }

        /// <summary>
        /// Expects the layout CreateStateMemento builds, with bounds on top of desired size; any
        /// other order makes the casts throw.
        /// </summary>
        public void SetStateMemento(StateMemento memento)
        {
            var stack = memento.Values;
            Bounds = (NRectangleF)stack.Pop();
            _desireSize = (NSizeF)stack.Pop();
        }

        public StateMemento CreateStateMemento()
        {
            StateMemento state = new StateMemento();
            var stack = state.Values;
            stack.Push(_desireSize);
            stack.Push(Bounds);
            return state;
        }

        // Create primitives by snapshot
        protected internal void InitializePrimitivesBySnapshot(ElementSnapshot snapshot)
        {
            // Maps each snapshot back to a primitive: text snapshots keep their text and box, and
            // path snapshots become open custom paths with the default fill and a dim gray stroke.
            NPrimitiveModel From(BasePrimitiveSnapshot primitiveSnapshot)
            {
                switch (primitiveSnapshot)
                {
                    case TextPrimitiveSnapshot textPrimitive:
                        return new NTextPrimitive(textPrimitive.Text, textPrimitive.X, textPrimitive.Y, textPrimitive.Width, textPrimitive.Height);
                    case CustomPathPrimitiveSnapshot customPath:
                        return new NCustomPath(customPath.Points, customPath.PointTypes, PathType.Open)
                        {
                            Style = new NStyle
                            {
                                FillStyle = ControlElement.DefaultFillStyle,
                                StrokeStyle = new NStrokeStyle(Color.DimGray),
                            }
                        };
                    default:
                        // Any other snapshot type stops the restore before further primitives are
                        // added.
                        throw new NotSupportedException();
                }
            }

            foreach (NPrimitiveModel item in snapshot.PrimitiveSnapshots.Select(From))
            {
                Primitives.AddChild(item);
            }
            // Recomputes the model bounds once, after every restored primitive has been added.
            UpdateModelBounds();
        }
        internal abstract IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade series200BuilderFacade);
    }
}
