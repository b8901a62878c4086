/*
 * Holds the shared part of the element store models: id, group name, title, desired size and
 * drawing primitives. From and CreateElementSnapshot convert the Nevron size type, and each
 * primitive through ScreenDocumentTranslator, to and from serializable forms.
 */
using ElreVio.Visualization.Elements.Elements;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;
using Nevron.GraphicsCore;
using System;
using System.Drawing;
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementStoreModel
{
    public Guid UniqueId { get; init; }

    public string? GroupName { get; init; }

    public string? Title { get; init; }

    public SizeF DesireSize { get; init; }

    public BasePrimitiveStoreModel[]? Primitives { get; init; }

    internal static ElementStoreModel From(ElementSnapshot snapshot)
    {
        return new ElementStoreModel
        {
            UniqueId = snapshot.UniqueId,
            GroupName = snapshot.GroupName,
            DesireSize = snapshot.DesireSize.ToSizeF(),
            Title = snapshot.Title,
            Primitives = snapshot.PrimitiveSnapshots.Select(ScreenDocumentTranslator.To).ToArray()
        };
    }

    /// <summary>
    /// Primitives must be set, and their translation back runs lazily. The size is rebuilt as
    /// NSizeF from the stored SizeF.
    /// </summary>
    public ElementSnapshot CreateElementSnapshot() =>
        new(UniqueId,
            GroupName,
            Title,
            new NSizeF(DesireSize),
            Primitives!.Select(ScreenDocumentTranslator.From));
}
