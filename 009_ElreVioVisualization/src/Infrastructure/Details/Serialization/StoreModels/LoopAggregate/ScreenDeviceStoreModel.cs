/*
 * Store model for one screen device, holding its unique id, title, description and screen
 * document. The document is converted in both directions by SymbolsScreenDocumentStoreModel.
 */
using System;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class ScreenDeviceStoreModel
    {
        public Guid UniqueId
        {
            get;
            init;
        }

        public string Title
        {
            get;
            init;
        }

        public string Description
        {
            get;
            init;
        }

        /// <summary>
        /// Required on restore: a null Document throws NullReferenceException in
        /// CreateScreenDeviceSnapshot.
        /// </summary>
        public SymbolsScreenDocumentStoreModel Document
        {
            get;
            init;
        }

        internal static ScreenDeviceStoreModel From(ScreenDeviceSnapshot snapshot)
            => new()
            {
                UniqueId = snapshot.UniqueId,
                Title = snapshot.Title,
                Description = snapshot.Description,
                Document = SymbolsScreenDocumentStoreModel.From(snapshot.DocumentSnapshot)
            };

        public ScreenDeviceSnapshot CreateScreenDeviceSnapshot()
            => new(UniqueId, Title, Description, Document.CreateDocumentSnapshot());
    }
}
