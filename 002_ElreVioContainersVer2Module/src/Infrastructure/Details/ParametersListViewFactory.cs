/*
 * Creates the list view for one parameters catalog and keeps it refreshed. It wraps the catalog
 * model in a ParameterListViewModel and subscribes to StartModbusRegisterChangedEvent. When an
 * event names any of this view's parameters, the view model's attribute text is updated. The
 * subscription is removed when the view is disposed.
 */
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.DomainLayer.Entities;
using ElreVio.ContainersVer2Module.Entities;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using ElreVio.ContainersVer2Module.PresentationLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;

namespace ElreVio.ContainersVer2Module.Infrastructure.Details
{
	public sealed class ParametersListViewFactory : INodeContainerFactory
	{
		private readonly IProgramRelayContextAdapter _programRelayContextAdapter;
		private readonly string _containerName;
		private readonly IContainerParameterUpdater _parameterValueUpdater;

		internal ParametersListViewFactory(string containerName, IProgramRelayContextAdapter programRelayContextAdapter, IContainerParameterUpdater validator)
		{
			_programRelayContextAdapter = programRelayContextAdapter;
			_containerName = containerName;
			_parameterValueUpdater = validator;
		}

		public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
		{
			// Only ParametersCatalogModel is accepted; any other model throws.
			if (!(model is ParametersCatalogModel parametersCatalogModel)) throw new InvalidOperationException();

			var viewModel = new ParameterListViewModel(parametersCatalogModel, _containerName,
				_programRelayContextAdapter, _parameterValueUpdater);

			// The ids are captured once, when the view is created, and the event handler only
			// compares against this list.
			List<int> parameterIds = viewModel.ParameterViewModels.Select(item => item.ParameterUId).ToList();

			var registrationRemover = DomainEvents.RegisterHandler<StartModbusRegisterChangedEvent>(ev =>
			{
				// Example: a view holding ids {3, 7} and an event naming {7, 9} share 7, so the
				// text is refreshed; an event naming {9} is ignored.
				if (parameterIds.Intersect(ev.ParameterUniqueIdentificators).Any())
				{
					viewModel.UpdateAttributesValueText();
				}
			});

			var nodeContainerView = new ParameterListView(viewModel);

			// Disposing the view removes the handler, so events no longer reach this view model.
			nodeContainerView.Disposed += (_, _) =>
				{
					registrationRemover.Dispose();
				};

			return nodeContainerView;
		}
	}
}
