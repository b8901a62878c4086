/*
 * Top-level JSON item for one loop, holding its name, description, document UId and screen shapes.
 * A list of these forms the root array of the JSON document.
 */
using System;
using System.Linq;
using ElreVio.Visualization.Entities;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class LoopStoreModel
    {
        public string Name
        {
            get;
            init;
        }

        public string Description
        {
            get;
            init;
        }

        public Guid DocumentUId
        {
            get;
            init;
        }

        /// <summary>
        /// Order is kept in both directions. A null array on restore makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public ScreenShapeStoreModel[] Screens
        {
            get;
            init;
        }

        internal static LoopStoreModel From(LoopSnapshot snapshot)
            => new()
            {
                Name = snapshot.Name,
                Description = snapshot.Description,
                DocumentUId = snapshot.DocumentUId,
                Screens = snapshot.Screens.Select(ScreenShapeStoreModel.From).ToArray()
            };

        /// <summary>
        /// Builds a snapshot with a lazy sequence of screen shape snapshots, one per stored screen.
        /// </summary>
        public LoopSnapshot CreateLoopSnapshot()
            => new(Name, Description, DocumentUId,
                   Screens.Select(item => item.CreateScreenShapeSnapshot()));
    }
}
