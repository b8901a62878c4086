namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    /// <summary>
    /// Pairs a screen shape's device with its transition list and converts both parts together.
    /// </summary>
    public class ScreenShapePropertyStoreModel
    {
        public ScreenDeviceStoreModel ScreenDevice
        {
            get;
            init;
        }

        public ListTransitionStoreModel ListTransition
        {
            get;
            init;
        }
        
        internal static ScreenShapePropertyStoreModel From(ScreenShapePropertySnapshot snapshot)
            => new()
            {
                ScreenDevice = ScreenDeviceStoreModel.From(snapshot.ScreenDeviceSnapshot),
                ListTransition = ListTransitionStoreModel.From(snapshot.ListTransitionsSnapshot)
            };

        /// <summary>
        /// The constructor takes the transition list first and the screen device second, which is
        /// the reverse of the property order.
        /// </summary>
        public ScreenShapePropertySnapshot CreateShapePropertySnapshot()
            => new(ListTransition.CreateListTransitionsSnapshot(), ScreenDevice.CreateScreenDeviceSnapshot());
    }
}
