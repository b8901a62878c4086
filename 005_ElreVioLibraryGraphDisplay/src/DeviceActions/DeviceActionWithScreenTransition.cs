/*
 * A screen-transition action that links a source screen to a target screen. Both screens are
 * looked up by Id in the IVisualizationRoot taken from SimpleIoc at construction.
 */
namespace ElreVio.LibraryGraphDisplay.DeviceActions
{
    using GalaSoft.MvvmLight.Ioc;
    using GraphicInterfaces;
    using System;
    using System.Linq;

    internal class DeviceActionWithScreenTransition : DeviceAction, IActionWithScreenTransition, ITransition
    {
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly Guid _sourceId;

        /// <summary>
        /// Each instance gets a new Id, independent of the source and target ids.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public DeviceActionWithScreenTransition(Guid targetId, Guid sourceId) : base(targetId, ActionType.ScreenTransition)
        {
            _visualizationRoot = SimpleIoc.Default.GetInstance<IVisualizationRoot>();
            _sourceId = sourceId;
        }

        public string ScreenFullName => _visualizationRoot.GetScreenNameById(TargetId);
        /// <summary>
        /// Resolved on every access. First throws InvalidOperationException if no screen with that
        /// id exists.
        /// </summary>
        public IGraphicScreen Source => _visualizationRoot.Screens.First(s => s.Id == _sourceId);
        public IGraphicScreen Target => _visualizationRoot.Screens.First(n => n.Id == TargetId);
        
        internal override string TargetName => ScreenFullName;
    }
}
