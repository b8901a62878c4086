/*
 * Stores a symbol-grid screen document: its id, symbols per line, line count, size and elements.
 * From converts each element snapshot through the translator, and CreateDocumentSnapshot converts
 * them back in the same order.
 */
using System;
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels;

public class SymbolsScreenDocumentStoreModel
{
    public Guid UniqueId { get; init; }
    public int SymbolsPerLine { get; init; }
    public int CountLines { get; init; }
    public float Width { get; init; }
    public float Height { get; init; }
    public Elements.BaseElementStoreModel[] Elements { get; init; }

    internal static SymbolsScreenDocumentStoreModel From(SymbolsScreenDocumentSnapshot snapshot) =>
        new SymbolsScreenDocumentStoreModel
        {
            UniqueId = snapshot.UniqueId,
            SymbolsPerLine = snapshot.SymbolsPerLine,
            CountLines = snapshot.CountLines,
            Width = snapshot.Width,
            Height = snapshot.Height,
            Elements = snapshot.ElementSnapshots.Select(ScreenDocumentTranslator.To).ToArray()
        };

    public SymbolsScreenDocumentSnapshot CreateDocumentSnapshot() =>
        new SymbolsScreenDocumentSnapshot(UniqueId, SymbolsPerLine, CountLines, Width, Height,
            Elements.Select(ScreenDocumentTranslator.From));
}
