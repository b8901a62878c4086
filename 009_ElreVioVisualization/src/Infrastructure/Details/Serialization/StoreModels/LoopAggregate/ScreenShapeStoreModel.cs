/*
 * Store model for one screen shape on a loop. It holds a version number, a unique id, the shape
 * property with its device and transitions, position and size as floats, and a background image.
 * From and CreateScreenShapeSnapshot copy these fields one to one.
 */
using System;
using System.Drawing;
using ElreVio.Visualization.Entities;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class ScreenShapeStoreModel
    {
        /// <summary>
        /// Copied unchanged in both directions, with no check against any expected value.
        /// </summary>
        public int Version
        {
            get;
            init;
        }

        public Guid UniqueId
        {
            get;
            init;
        }

        public ScreenShapePropertyStoreModel Property
        {
            get;
            init;
        }

        /// <summary>
        /// X, Y, Width and Height are stored as given by the snapshot, with no rounding or
        /// validation.
        /// </summary>
        public float X
        {
            get;
            init;
        }

        public float Y
        {
            get;
            init;
        }

        public float Width
        {
            get;
            init;
        }

        public float Height
        {
            get;
            init;
        }

        /// <summary>
        /// The same Image instance is shared between the snapshot and the store model; it is not
        /// cloned.
        /// </summary>
        public Image Background
        {
            get;
            init;
        }
        internal static ScreenShapeStoreModel From(ScreenShapeSnapshot snapshot)
            => new()
            {
                Version = snapshot.Version,
                UniqueId = snapshot.UniqueId,
                Property = ScreenShapePropertyStoreModel.From(snapshot.PropertySnapshot),
                X = snapshot.X,
                Y = snapshot.Y,
                Width = snapshot.Width,
                Height = snapshot.Height,
                Background = snapshot.Background,
            };

        /// <summary>
        /// A null Property throws NullReferenceException before the snapshot is created.
        /// </summary>
        public ScreenShapeSnapshot CreateScreenShapeSnapshot()
            => new(Version, UniqueId,
                   Property.CreateShapePropertySnapshot(),
                   X, Y, Width, Height, Background);
    }
}
