/*
 * Adapts a Nevron NDrawingDocument to the IDocument interface by forwarding its id, modified flag,
 * history manager and active-layer nodes. Title and tooltip are not supplied and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization.Helper {
  internal sealed class LoopDrawingDocumentAdapter : IDocument {
    readonly NDrawingDocument _drawingDocument;
    public LoopDrawingDocumentAdapter(NDrawingDocument drawingDocument) {
      // A null document is rejected here, so every member can dereference the field without
      // checks.
      _drawingDocument = drawingDocument ?? throw new ArgumentNullException(nameof(drawingDocument));
    }

    public Guid UniqueId {
      get { return _drawingDocument.UniqueId; }
    }

    public bool IsModified {
      get {
        return _drawingDocument.IsModified;
      }
      set {
        _drawingDocument.IsModified = value;
      }
    }

    public string Title {
      get {
        return null;
      }
    }

    public string GetTooltipDocument() {
      return null;
    }

    public IHistoryService GetHistoryService() {
      // The service is looked up by the concrete HistoryManager type and cast to it, so another
      // registered object type would throw InvalidCastException.
      return (HistoryManager)_drawingDocument.GetServiceOfType(typeof(HistoryManager));
    }

    public IEnumerable<TNode> GetNodes<TNode>() {
      // Only nodes of the active layer are searched, filtered to those assignable to TNode.
      return _drawingDocument.ActiveLayer.Nodes.OfType<TNode>();
    }
  }
}
