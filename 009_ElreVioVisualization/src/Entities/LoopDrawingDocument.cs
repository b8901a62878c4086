/*
 * A drawing document, marked obsolete, that also implements IDocument. It stops its history on
 * construction and reports its nodes of a requested type from the active layer. It hands out its
 * HistoryManager service as the history service and passes IsModified straight through to the base
 * document.
 */
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.UI;
using Owen.ExternalInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using Nevron.Diagram.Batches;
using ElreVio.Visualization.Elements.Transitions;
using ElreVio.Visualization.Factories;
using System.Windows.Forms;
using Nevron.Collections;
using Owen.ExternalInterfaces;


namespace ElreVio.Visualization.Entities
{
    /// <summary>
    /// Группа экранов
    /// </summary>
    [Obsolete("Для группы экранов используется NDrawingDocument")]
    internal sealed class LoopDrawingDocument : NDrawingDocument, IDocument
    {
        public LoopDrawingDocument()
        {
            HistoryService.Stop();

        }

        #region IDocument
        public string Title { get; }

        public string GetTooltipDocument() 
        { 
            return null;
        }

        public IHistoryService GetHistoryService()
        {
            // If no HistoryManager service is registered, the null lookup result passes through
            // the cast and null is returned.
            return (HistoryManager)GetServiceOfType(typeof(HistoryManager));
        }

        /// <summary>
        /// Filters by type only and reads just the active layer, so nodes on other layers are not
        /// returned.
        /// </summary>
        public IEnumerable<TNode> GetNodes<TNode>() =>
           ActiveLayer.Nodes.OfType<TNode>();
        #endregion
        bool IDocument.IsModified 
        {
            get => IsModified;
            set => IsModified = value;
        }
    }
}
