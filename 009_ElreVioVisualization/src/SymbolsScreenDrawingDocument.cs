/*
 * Implements a drawing of a character display laid out as rows of symbol cells, one
 * SymbolsLineGrid per row, each carrying a menu button shape that the document manages. A document
 * is built from a snapshot, which recreates control elements by type name and batch-inserts them,
 * or through serialization; Initialize then creates rows to fill the height and resets history.
 * The coordinate converter translates control positions between pixels and display units.
 * InsertLine and RemoveLine add or remove a 65 px row, shift the rows and elements below it, and
 * record every step in one history group. The background is a cached bitmap that RefreshBackground
 * drops after each row change.
 */
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.History;
using ElreVio.Visualization.Interfaces;
using ElreVio.Visualization.Properties;
using Nevron.UI.WinForm.Controls;
using System;
using System.Collections.Generic;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Nevron.Collections;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Базовый чертеж для управляемых блоком визуализации символьных элементов.
    /// </summary>
    [Serializable]
    public sealed class SymbolsScreenDrawingDocument : ScreenDrawingDocument
    {
        #region Fields

        /// <summary>
        /// Screen width in symbols; it also sets the width of the border drawn around the default
        /// area.
        /// </summary>
        readonly int _symbolsPerLine;
        /// <summary>
        /// Row count taken from the snapshot. RemoveLine refuses to go below it, and the background
        /// border is this many rows tall.
        /// </summary>
        readonly int _defaultCountLines;
        /// <summary>
        /// Cached background, built lazily in PaintBackground and dropped by RefreshBackground.
        /// </summary>
        Bitmap _backgroundBitmap;
        /// <summary>
        /// Row index where the background border starts. It only decreases, when a row is inserted
        /// above the current one.
        /// </summary>
        int _borderBeginRowIdx;

        /// <summary>
        /// Rows in top-to-bottom order. The list is created in InitializeLines, so it is null
        /// before Initialize runs.
        /// </summary>
        ListEx<BaseLineGrid> _lines;

        #endregion

        #region Properties

        internal ListEx<BaseLineGrid> Lines => this._lines;
        public override int WidthDisplayUnits => this._symbolsPerLine;
        /// <summary>
        /// Height in display units is the number of rows, so it changes as rows are inserted or
        /// removed.
        /// </summary>
        public override int HeightDisplayUnits => this._lines.Count;

        #endregion

        /// <summary>
        /// Uses only the snapshot's scalar settings; FromSnapshot adds the elements afterwards. It
        /// also registers the ElementLine style sheet with a half-transparent white fill and a dark
        /// stroke.
        /// </summary>
        SymbolsScreenDrawingDocument(SymbolsScreenDocumentSnapshot snapshot)
        {
            UniqueId = snapshot.UniqueId;
            _symbolsPerLine = snapshot.SymbolsPerLine;
            _defaultCountLines = snapshot.CountLines;
            _displayCoordinatesConverter = new SymbolScreenCoordinatesConverter();
            Bounds = new NRectangleF(0, 0, snapshot.Width, snapshot.Height);
            Style.BridgeStyle = new NBridgeStyle(BridgeShape.Arc, new NSizeL(5, 5));
            BackgroundStyle.FillStyle = new NColorFillStyle(Color.LightSkyBlue);

            //Регистрация стишелей шрифта линий
            NStyleSheet style = new NStyleSheet("ElementLine")
            {
                Style =
                {
                    FillStyle = new NColorFillStyle(Color.FromArgb(128,Color.White)),
                    StrokeStyle = new NStrokeStyle(Color.FromArgb(192, Color.Black))
                }
            };

            StyleSheets.AddChild(style);
        }

        internal static SymbolsScreenDrawingDocument FromSnapshot(
            SymbolsScreenDocumentSnapshot snapshot,
            DeviceDescription deviceDescription)
        {
            // The display renderer is chosen from the device family and shared by the document and
            // every element created below.
            DisplayBaseRendering displayRendering = DisplayRenderingFactory.Create(deviceDescription.DeviceFamily.Display);
            SymbolsScreenDrawingDocument screenDocument = new SymbolsScreenDrawingDocument(snapshot)
            {
                _display = displayRendering
            };
            var allControls =
                snapshot.ElementSnapshots.Select<ControlElementSnapshot, ControlElement>(
                    elementSnapshot =>
                    {
                        // Dispatches on the stored type name. An unknown name throws
                        // NotSupportedException, so a snapshot holding any unsupported element
                        // cannot be loaded.
                        switch (elementSnapshot.TypeName)
                        {
                            case ElementBooleanInput.TypeName:
                                return ElementBooleanInput.FromSnapshot(elementSnapshot, displayRendering);
                            case ElementButton.TypeName:
                                return ElementButton.FromSnapshot(elementSnapshot, displayRendering);
                            case ElementClock.TypeName:
                                return ElementClock.FromSnapshot(elementSnapshot, displayRendering);
                            case ElementComboBox.TypeName:
                                return ElementComboBox.FromSnapshot(elementSnapshot, displayRendering);
                            case ElementDynamicText.TypeName:
                                return ElementDynamicText.FromSnapshot(elementSnapshot, displayRendering);
                            case ElementIntFloatInput.TypeName:
                                return ElementIntFloatInput.FromSnapshot(elementSnapshot, displayRendering);
                            case ElementLabel.TypeName:
                                return ElementLabel.FromSnapshot(elementSnapshot, displayRendering);
                            default:
                                throw new NotSupportedException();
                        }
                    })
                    .ToNNodeList();

            // All elements go onto the active layer as one batch. An empty snapshot skips the
            // batch, and a failed insert throws instead of returning a partial document.
            if (allControls.Count > 0
                && !new NBatchInsert(screenDocument, allControls).Append(screenDocument.ActiveLayer).Succeeded)
                throw new InvalidOperationException();

            return screenDocument;
        }

        /// <summary>
        /// Restores only the width and the default row count. Rows and the coordinate converter are
        /// not read from the stream, and OnDeserialized recreates the converter.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private SymbolsScreenDrawingDocument(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _symbolsPerLine = info.GetInt32("SymbolsPerLine");
            _defaultCountLines = info.GetInt32("CountLines");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SymbolsPerLine", _symbolsPerLine);
            info.AddValue("CountLines", _defaultCountLines);
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext sc)
        {
            // The rows' managed shapes are removed before writing so they are not serialized with
            // the document, and OnSerialized puts them back. Both steps run under a history pause
            // with the event sink paused.
            _history.Pause(() =>
            {
                EventSinkService.Pause();
                NBatchDelete deleteChildren = new NBatchDelete(this, SymbolsLineGrid.GetManagedNodes(_lines));
                if (deleteChildren.CanDelete())
                    deleteChildren.Delete();
                EventSinkService.Resume();
            });
        }
        [OnSerialized]
        private void OnSerialized(StreamingContext sc)
        {
            _history.Pause(() =>
            {
                EventSinkService.Pause();
                NBatchInsert createChildren = new NBatchInsert(this, SymbolsLineGrid.GetManagedNodes(_lines));
                if (createChildren.CanInsert(ActiveLayer))
                    createChildren.Insert(ActiveLayer);
                EventSinkService.Resume();
            });
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            // The converter field is not restored from the stream, so it is recreated here.
            _displayCoordinatesConverter = new SymbolScreenCoordinatesConverter();
        }


        #region Main Methods

        /// <summary>
        /// Elements flagged as hovering are left out of the snapshot.
        /// </summary>
        public SymbolsScreenDocumentSnapshot CreateSnapshot()
        {
            return new SymbolsScreenDocumentSnapshot(
                UniqueId,
                _symbolsPerLine,
                _defaultCountLines,
                Width,
                Height,
                this.ActiveLayer.Nodes.OfType<ControlElement>()
                    .Where(item => !item.IsHoveringElement)
                    .Select(item => item.CreateSnapshot()));
        }

        #region Overruled Methods

        internal override void Initialize()
        {
            base.Initialize();
            InitializeLines();

            // While history is recording, each shape's old bounds are recorded before they change.
            // The first change opens a Bounds Changed group if none is open, and later changes
            // join that group.
            NodeBoundsCancelEventHandler handler = args =>
            {
                if (args.Node is NShape element && _history.Recorded)
                {
                    if (!_history.StartedGroup)
                        _history.StartTransaction(new GroupAction("Bounds Changed", this));
                    _history.Record(new PropertyChangedAction(element, new StateProperty("Bounds", element.Bounds)));
                }
            };
            EventSinkService.NodeBoundsChanging += handler;
            // Clears history and the modified flag so that creating the rows and their buttons
            // does not count as an edit.
            _history.Reset();
            IsModified = false;
        }

        private void InitializeLines()
        {
            _lines = new ListEx<BaseLineGrid>();

            // Removed rows get OnRemoved only while history is recording; removals made at other
            // times skip it.
            _lines.CollectionChanged += (s, e) =>
            {
                if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Remove || !_history.Recorded)
                    return;
                foreach (var obj in e.OldItems)
                    ((BaseLineGrid)obj).OnRemoved();
            };

            //цикл инициализации линий.
            NSizeF cellSize = new NSizeF(Constants.WidthSymbol, Constants.HeightSymbol);
            int currentRow = 0;
            // Rows start 5 px from the top on a 65 px pitch, each 60 px tall, and a row is added
            // only if it ends above Height. With Height 300, rows start at 5, 70, 135 and 200; the
            // next would end at 325, so 4 rows are made.
            for (float y = 5f; (y + 60f) < Height; y += 65f)
            {
                // Row numbers count up from 0 in creation order.
                SymbolsLineGrid line = new SymbolsLineGrid(currentRow++, 5f, y, cellSize, this);
                line.AddManagedShape(CreateButtonShape(line));
                InsertManagedShapes(line.GetManagedShapes());
                _lines.Add(line);
            }
        }

        /// <summary>
        /// Brings the stored Y in line with the element's pixel position after a row shift. A Y
        /// bound to a variable descriptor is kept, but RecordValue still receives the old value.
        /// </summary>
        private void UpdateYCoordinateProperty(ControlElement element)
        {
            // coordinatesProperty - Свойство YCoordinate
            BasePropertyElement coordinatesProperty = element.GetProperty("CoordinateY");
            var before = coordinatesProperty.Value;
            if (!(coordinatesProperty.Value is IVariableDescriptor))
                coordinatesProperty.Value = GetLocation(element).Y;
            element.RecordValue(coordinatesProperty, before);
        }

        /// <summary>
        /// Возвращает координаты элемента в пикселях.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        internal override Point GetLocation(ControlElement element)
        {
            // Samples a point 20 px right of the element's left edge, at its vertical centre, and
            // converts that point to display units rather than the element's corner.
            NRectangleF elementBounds = element.Bounds;
            //координаты вывода первого символа элемента.
            NPointF offsetForSymbol = new NPointF(element.Bounds.X + 20f, 
                    elementBounds.Center.Y);

            var screenLocation = _displayCoordinatesConverter.PixelToDisplayUnits(offsetForSymbol.ToPointF());

            return screenLocation;
        }

        internal override void SetLocation(ControlElement element, Point location)
        {
            // Moves the element by the difference between the target, converted to pixels, and its
            // current location.
            var screenCoordinates = _displayCoordinatesConverter.DisplayUnitsToPixel(location);
            var oldLocation = element.Location;
            element.Translate(screenCoordinates.X - oldLocation.X, screenCoordinates.Y - oldLocation.Y);
        }
        
        public override void PaintBackground(NPaintContext context)
        {
            base.PaintBackground(context);

            NGraphics g = new NGraphics(context);
            // DrawBackground returns null until the rows exist, so building the bitmap is retried
            // on later paints.
            if (_backgroundBitmap == null)
            {
                _backgroundBitmap = DrawBackground();
            }

            if (_backgroundBitmap != null)
                g.DeviceGraphics.DrawImage(_backgroundBitmap, -0.5f, -0.5f);
        }

        private Bitmap DrawBackground()
        {
            if (_lines == null)
                return null;

            Bitmap resultBitmap = new Bitmap((int) Width, (int) Height);

            using (Graphics g = Graphics.FromImage(resultBitmap))
            {
                foreach (var line in _lines)
                {
                    line.PaintBackground(g);
                }

                // Draws the border around the default area. It starts at x 2 with its top at
                // _borderBeginRowIdx*65+2, is _symbolsPerLine*40+7 wide and
                // _defaultCountLines*65+2 tall. With row 0, 16 symbols and 2 default rows it spans
                // y 2 to 134 and is 647 px wide.
                g.DrawRectangle(new Pen(Color.Black, 2.0f),
                    2.0f, _borderBeginRowIdx * 65f + 5.0f - 2.0f - 1.0f,
                    _symbolsPerLine * 40f + 5.00f + 2.0f,
                    _defaultCountLines * 65f + 2.0f);
            }

            return resultBitmap;
        }

        /// <summary>
        /// Обновить отображение фона.
        /// </summary>
        internal void RefreshBackground()
        {
            // Dropping the cache makes the next paint rebuild it from the current rows and border.
            _backgroundBitmap = null;
            RefreshAllViews();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _backgroundBitmap?.Dispose();

                // Disposes every node on the active layer that implements IDisposable before the
                // base cleanup.
                foreach (var item in ActiveLayer.Nodes.OfType<IDisposable>())
                {
                    item.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #endregion


        /// <summary>
        /// Проверить возможность размещения элементов в чертеже.
        /// Если размещение элементов отсутствует, то скрыть их.
        /// </summary>
        /// <param name="scenePoint">Координата размещения элемента в пикселях.</param>
        /// <param name="elements">Содержит элементы, перемещаемые в чертеже, и детей этих элементов.</param>
        /// <param name="funcOffset">Сдвиг координат перемещаемых элементов</param>
        internal override bool CheckDragDrop(NPointF scenePoint, Dictionary<BaseElement, BaseElement> elements, Func<BaseElement, NSizeF> funcOffset = null)
        {
            if(elements == null)
                throw new ArgumentNullException(@"CheckDragDrop(.., NNodeList elements)");

            // The modified service and history are paused while preview shapes are placed, and the
            // finally block restores their earlier states, including on the early return.
            INService[] services =
            {
                GetServiceOfType(typeof(ModifiedService)),
                _history
            };
            var statuses = services.PauseServices().ToArray();

            try
            {
                foreach (var keyElement in elements)
                {
                    NPointF point = scenePoint;
                    if (funcOffset != null)
                    {
                        NSizeF size = funcOffset(keyElement.Key);
                        if (!size.IsEmpty)
                            point.Translate(size.Width, size.Height);
                    }

                    //делим на два для получения расстояния от точки scenePoint до краев линии.
                    float middleLine = (keyElement.Key.DesireSize.Width - 40f) / 2.0f;
                    //получаем линию, которая содержит расстояния от точки scenePoint до краев линии.
                    NLineSegmentF lineSegment = new NLineSegmentF(point.X - middleLine, point.Y, point.X + middleLine, point.Y);

                    // An element outside the document hides its preview and returns false at once,
                    // so the elements after it are not checked.
                    if (!Bounds.Contains(lineSegment))
                    {
                        keyElement.Value.Visible = false;
                        return false;
                    }

                    //выборка ячеек, которые находятся под элементом.
                    List<CellGrid> cellsResult = new List<CellGrid>(
                               BaseLineGrid.GetCells(_lines, cell => cell.Rect.IntersectsWith(lineSegment)));

                    var objTuple = keyElement;
                    // Snaps the preview to the cells only when the segment covers exactly as many
                    // cells as the element has symbols; otherwise the preview keeps its previous
                    // bounds and visibility.
                    if (cellsResult.Count == ((ControlElement)objTuple.Key).CountSymbols)
                    {
                        var element = objTuple.Value;
                        element.Bounds = CellGrid.GetBounds(cellsResult);
                        if (!element.Visible)
                            element.Visible = true;
                    }
                }
            }
            finally
            {
                services.ResumeServices(statuses);
            }
            return true;
        }

        internal override NRectangleF GetPrefferedBounds(NRectangleF rectangle)
        {
            // An empty rectangle is returned unchanged; any other is snapped to the cells of all
            // rows.
            if (!rectangle.IsEmpty)
                return CellGrid.GetPrefferedBounds(rectangle, BaseLineGrid.GetCells(_lines, null));
            return rectangle;
        }

        #endregion

        #region Actions
        
        /// <summary>
        /// Inserts a row below currentLine when isDown is true, and otherwise at currentLine's own
        /// index, so that currentLine moves down.
        /// </summary>
        internal void InsertLine(SymbolsLineGrid currentLine, bool isDown)
        {
            NSizeF cellSize = new NSizeF(Constants.WidthSymbol, Constants.HeightSymbol);
            int index = _lines.IndexOf(currentLine);
            NPointF point = currentLine.Cells[0].Rect.Location;
            var modified = (ModifiedService)GetServiceOfType(typeof(ModifiedService));
            var status = modified.PauseEx();
            try
            {
                //проверка последнего ряда
                if (isDown)
                {
                    // Below means the next index and a point one 65 px row lower. Above reuses the
                    // current row's index and position, and moves the border start up one row
                    // unless it is already 0.
                    index++;
                    point.Translate(0.0f, 65f);
                }
                else if (_borderBeginRowIdx > 0)
                {
                    _borderBeginRowIdx--;
                }

                // Every step from here to Commit goes into one Insert Line group, and the old
                // Height is recorded before it grows by one row.
                _history.StartTransaction(new GroupCommand("Insert Line", this));
                //история изменения чертежа.
                _history.Record(new PropertyChangedAction(this, new StateProperty("Height", Height)));
                Height += 65f;

                //создание новой линии.
                SymbolsLineGrid line = new SymbolsLineGrid(index, point, cellSize, this);
                line.AddManagedShape(CreateButtonShape(line));

                //история добавления линии в чертеж.
                InsertLineCommand hist = new InsertLineCommand(line, this, index);
                _history.Record(hist);
                _lines.Insert(index, line);

                InsertManagedShapes(line.GetManagedShapes());

                //сдвиг нижних линий.
                NNodeList children = new NNodeList();
                // Rows after the new one move down 65 px, walking from the last row; their child
                // nodes are gathered and moved in one batch.
                for (int i = _lines.Count - 1; i > index; i--)
                {
                    BaseLineGrid item = _lines[i];
                    children.AddRange(item.GetChildNodes());
                    item.Translate(0.0f, 65f);
                    _history.Record(new TranslateLineCommand(item, 0.0f, 65f));
                }

                if (children.Count > 0)
                {
                    NBatchTranslate translate = new NBatchTranslate(this, children);
                    if (translate.CanTranslate(0.0f, 65f, updateBounds: true, checkTransformability: false))
                    {
                        if (translate.Translate(0.0f, 65f, updateBounds: true, checkTransformability: false).Succeeded)
                        {
                            // Y properties are updated only when the batch translate succeeds, and
                            // each child must be a ControlElement for the cast to hold.
                            foreach (ControlElement child in children)
                            {
                                UpdateYCoordinateProperty(child);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The modified service stays paused for the whole insert and is then resumed and
                // signalled once.
                modified.ResumeEx(status);
                modified.Signal();
            }
            _history.Commit();

            // The background is rebuilt because the height and the border changed.
            RefreshBackground();
        }
            
        /// <summary>
        /// Создает кнопку вызова контекстного меню для указанной линии.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private NShape CreateButtonShape(BaseLineGrid line)
        {
            // The button sits 7 px right of the last cell's top-right corner, and its menu offers
            // the row's commands; the two callbacks switch the cursor between default and hand.
            var buttonTool = ButtonShape.Create(
                Resources.Menu_16,
                _display);

            List<CellGrid> cells = line.Cells;
            NPointF p = cells[cells.Count - 1].Rect.RightTop;
            buttonTool.Location = new NPointF(p.X + 7.0f, p.Y);
            
            buttonTool.Decorators = new ShadowDecorator(buttonTool)
            {
                NextBehavior = new ContextMenuDecoratorEx(
                    buttonTool,
                    this,
                    line.GetCommands().ToArray(),
                    a => buttonTool.Style.InteractivityStyle.Cursor.Type = CursorType.Default,
                    () => buttonTool.Style.InteractivityStyle.Cursor.Type = CursorType.Hand)
            };

            return buttonTool;
        }

        /// <summary>
        /// Добавить элементы в чертеж как управляемые.
        /// </summary>
        /// <param name="shapes">Элементы, добавляемые в чертеж.</param>
        private void InsertManagedShapes(IEnumerable<NShape> shapes)
        {
            // Each shape's insertion is recorded before the batch insert, and the event sink is
            // paused around the insert itself.
            NNodeList children = shapes.ToNNodeList();
            foreach (INNode child in children)
                _history.Record(new InsertedCommand(child, ActiveLayer));
            EventSinkService.Pause();
            NBatchInsert batchInsert = new NBatchInsert(this, children);
            if (batchInsert.CanInsert(ActiveLayer))
                batchInsert.Insert(ActiveLayer);
            EventSinkService.Resume();
        }

        internal void RemoveLine(SymbolsLineGrid line)
        {
            // The first view's host shows the refusal message.
            ScreenDrawingView currentView = (ScreenDrawingView) Views[0];
            // The default row count is the floor. With 4 default rows, a document with 4 rows
            // refuses removal, while one with 5 drops to 4.
            if (_lines.Count <= _defaultCountLines)
            {
                ((IShowingMessage)currentView.Host).ShowMessage(Resources.String9, MessageBoxButtons.OK, OwenSystemImages.Exclamation, null, null);
                return;
            }
            int index = _lines.IndexOf(line);

            _history.StartTransaction(new GroupCommand("Remove Line", this));
            //история удаления.
            RemoveLineCommand hist = new RemoveLineCommand(line, this, index);
            _history.Record(hist);
            // Removing the row raises CollectionChanged, which calls OnRemoved on it while history
            // is recording.
            _lines.Remove(line);
            //сдвиг нижних объектов на высоту линии вверх.
            NNodeList children = new NNodeList();
            // After the removal, the rows from index on are the ones that were below the removed
            // row; they and their children move up 65 px.
            for (int i = index; i < _lines.Count; i++)
            {
                BaseLineGrid item = _lines[i];
                children.AddRange(item.GetChildNodes());
                item.Translate(0.0f, -65f);
                _history.Record(new TranslateLineCommand(item, 0.0f, -65f));
            }

            if (children.Count > 0)
            {
                NBatchTranslate translate = new NBatchTranslate(this, children);
                if (translate.CanTranslate(0.0f, -65f, updateBounds: true, checkTransformability: false) && translate.Translate(0.0f, -65f, updateBounds: true, checkTransformability: false).Succeeded)
                {
                    foreach (ControlElement child in children)
                    {
                        UpdateYCoordinateProperty(child);
                    }
                }
            }
            // Height shrinks last, after its old value is recorded in the same Remove Line group.
            _history.Record(new PropertyChangedAction(this, new StateProperty("Height", Height)));
            Height += -65f;
            _history.Commit();
            RefreshBackground();

            // Writes the number of ButtonShape nodes on the active layer to trace output.
            System.Diagnostics.Trace.WriteLine(this.ActiveLayer.ChildrenCount(new NInstanceOfTypeFilter(typeof(ButtonShape))));
        }
        #endregion
    }
}
