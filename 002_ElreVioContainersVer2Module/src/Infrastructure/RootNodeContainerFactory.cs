/*
 * Builds a device's root parameter container and the model tree below it. It loads the linker file
 * and every supported container descriptor file, and updates descriptor values from the linker. It
 * then marks hidden parameters from the device's inputs and outputs. For each container file it
 * merges stored values into a copy of the descriptors, builds parameter catalogs and registers
 * them in the shared repository. It also adds catalog models under the root model and gives the
 * root a copy of the file content.
 */
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.DomainLayer;
using ElreVio.ContainersVer2Module.DomainLayer.Services;
using ElreVio.ContainersVer2Module.Entities;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using ElreVio.ContainersVer2Module.Infrastructure.Details;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.Services;
using Owen.DeviceContainersVer2.ValueObjects;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.TypeConverters;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2;

namespace ElreVio.ContainersVer2Module.Infrastructure
{
	/// <summary>
	/// The factory is serializable; _deviceInstanceUId is an optional field, so deserializing data
	/// without it leaves the field at its default value.
	/// </summary>
	[Serializable]
	public sealed class RootNodeContainerFactory : INodeContainerFactory
	{
		[OptionalField(VersionAdded = 1)]
		private Guid _deviceInstanceUId;
		private IParameterCatalogRepository _parameterCatalogRepository;
		private readonly UpdateDescriptorValuesService _updateDescriptorValuesService;

		/// <summary>
		/// A null repository throws. The descriptor update service is built once here and reused on
		/// every CreateNodeContainer call.
		/// </summary>
		public RootNodeContainerFactory(Guid deviceInstanceUId, IParameterCatalogRepository parameterCatalogRepository)
		{
			_deviceInstanceUId = deviceInstanceUId;
			_parameterCatalogRepository = parameterCatalogRepository ?? throw new ArgumentNullException(nameof(parameterCatalogRepository));
			var findDescriptorSectionService = new FindDescriptorSectionService();
			_updateDescriptorValuesService = new UpdateDescriptorValuesService(findDescriptorSectionService);
		}

		public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
		{
			if (model == null) throw new ArgumentNullException(nameof(model));
			// Only hosts implementing IParametersContainerModuleHost can supply the files and
			// device data used below.
			if (!(host is IParametersContainerModuleHost paramsHost)) throw new InvalidOperationException();

			var linkerDescriptionItems = LoadDescriptionItems(paramsHost.GetLinkFileName()).ToList();
			// Each descriptor file keeps its name next to its items, so a failure at the end can
			// report which file it came from.
			var descriptionItemGroupAsList =
				paramsHost.GetSupportedContainerDescriptorFileNames(_deviceInstanceUId)
				.Select(fileName => (fileName, descriptionItems: LoadDescriptionItems(fileName).ToList()))
				.ToList();
			// This runs before the nodes repository and the hidden-parameter selection read the
			// same item lists.
			_updateDescriptorValuesService.UpdateByLinkerDescriptionItems(linkerDescriptionItems,
				descriptionItemGroupAsList.Select(item => item.descriptionItems));

			var containerNodesRepository = new ContainerNodesRepository(descriptionItemGroupAsList.Select(tags => tags.descriptionItems));
			var containerHiddenParametersIndexesRepository = new ContainerHiddenParametersIndexesRepository();

			var deviceDescription = paramsHost.GetDeviceDescription(_deviceInstanceUId);
			// Union treats the input and output descriptions as one set, dropping a description
			// that appears in both.
			var parameterLocations = deviceDescription.InputDescriptions.Union(deviceDescription.OutputDescriptions).Select(item => new ParameterLocation(item.ContainerName, item.ParameterId));

			var selectHiddenParametersService = new SelectHiddenParametersService(containerHiddenParametersIndexesRepository, new DomainLayer.Services.FindNodeIndexService(), containerNodesRepository);
			// The hidden indexes repository passed to this service is the same instance read per
			// container below.
			selectHiddenParametersService.Select(linkerDescriptionItems, parameterLocations);

			var storeModels = paramsHost.LoadStoreModels(_deviceInstanceUId).OfType<IContainerModel>().ToList();
			// A stored container counts as existing only if it has at least one value.
			var existingContainers = storeModels.Where(item => item.GetValues().Any()).Select(item => item.ContainerName);

			var rootNodeContainer = new RootNodeContainer(model, _deviceInstanceUId, existingContainers, paramsHost);
			var modelChildren = model.GetModelChildren();

			var programRelayContextAdapter = new LogicContextAdapter(_deviceInstanceUId, paramsHost);

			// Files are processed one at a time, and catalogs and models added for earlier files
			// stay in place if a later file fails.
			foreach (var (fileName, fileContentAsList) in descriptionItemGroupAsList)
			{
				try
				{
					var containerName = fileContentAsList.GetContainerName();
					var containerNameAsLower = containerName.ToLowerInvariant();
					// Container names are compared after lowering both sides, so "Main" matches
					// "MAIN". Without a stored model the descriptor defaults stay.
					var descriptionNodeValues = storeModels.FirstOrDefault(item => string.Equals(item.ContainerName.ToLowerInvariant(), containerNameAsLower))?.GetValues();
					// Stored values are merged into a clone, leaving fileContentAsList unchanged
					// for the copy given to the root at the end.
					var descriptionItems = fileContentAsList.Clone().ToList();
					if (descriptionNodeValues != null)
					{
						descriptionItems.UpdateDescriptorNodeValues(descriptionNodeValues);
					}

					IEnumerable<int> hiddenParametersByContainer =
						containerHiddenParametersIndexesRepository.LoadByContainerName(containerNameAsLower);

					var enumValueProvider = new EnumValueProvider(descriptionItems.GetStrings(null));

					var parameterItems = containerNodesRepository.GetNodesWithValueByContainerName(containerName).ToList();

					// More than one AUTOPARAM node throws. With none, the start register is 0 and
					// the settings are built from null.
					var autoParamItem = descriptionItems.GetNodes("AUTOPARAM").SingleOrDefault();
					var autoParamSetting = AutoParamSettings.FromAutoParamDescriptionItem(autoParamItem);
					var modbusStartRegister = autoParamItem != null ? paramsHost.CalculateStartModbusRegister(new AutoParamData(autoParamSetting.StartModbusRegister, autoParamSetting.ExpOffset), _deviceInstanceUId) : 0;
					var parametersCatalogFactory = new ParametersCatalogFactory(descriptionItems.GetNodes("PROPERTIES").GetItemWithChildren(), descriptionItems.GetNodes("DESCRIPTORS").GetItemWithChildren(), parameterItems, modbusStartRegister, hiddenParametersByContainer);

					var parameterCatalogCollection = parametersCatalogFactory.CreateCatalogWithParameters(
						descriptionItems.GetNodes("NODE_KAT"), new StringValueConverter(), autoParamSetting).ToList();

					// Every top-level catalog is registered together with all of its nested
					// catalogs under this device.
					foreach (var catalog in parameterCatalogCollection.SelectMany(item => new[] { item }.Concat(item.GetAllNestedCatalogs())))
					{
						_parameterCatalogRepository.Add(catalog, _deviceInstanceUId);
					}
					// One view factory per container is shared by all catalog models of that
					// container.
					var factory = new ParametersListViewFactory(containerName, programRelayContextAdapter, paramsHost);

					foreach (var item in CreateModels(parameterCatalogCollection, enumValueProvider, factory, paramsHost,
						model))
					{
						modelChildren.Add(item);
					}

					rootNodeContainer.AddContainerStorage(fileContentAsList.Clone(), parameterCatalogCollection);
				}
				catch (Exception ex)
				{
					// The file name is put before the message, separated by "<br/>", and the
					// original exception is kept as inner exception.
					throw new InvalidOperationException(fileName + "<br/>" + ex.Message, ex);
				}
			}

			return rootNodeContainer;
		}

		/// <summary>
		/// Opens the file read-only and deserializes it; the stream is disposed when the method
		/// returns, and callers turn the result into a list.
		/// </summary>
		private static IEnumerable<DescriptionItem> LoadDescriptionItems(string fileName)
		{
			using (var fs = File.OpenRead(fileName))
			{
				return DescriptionItemSerializer.Deserialze(fs);
			}
		}

		/// <summary>
		/// Turns catalogs into models recursively: each model gets models for its nested catalogs
		/// as children, with itself as their parent. For catalog A nesting B and C, it yields A
		/// with children B and C. It is an iterator, so models are built only when the caller
		/// enumerates it.
		/// </summary>
		private IEnumerable<IModelInfo> CreateModels(IEnumerable<ParametersCatalog> catalogs,
			IEnumValueProvider enumValueProvider,
			INodeContainerFactory nodeContainerFactory,
			IParametersContainerModuleHost paramsHost,
			IModelInfo parent)
		{
			foreach (var item in catalogs)
			{
				var parametersCatalogModel = new ParametersCatalogModel(enumValueProvider, nodeContainerFactory, paramsHost, _deviceInstanceUId, parent)
				{
					Catalog = item
				};
				var readOnlyCollection = parametersCatalogModel.GetModelChildren();

				foreach (var child in CreateModels(item.GetNestedCatalogs(), enumValueProvider, nodeContainerFactory, paramsHost, parametersCatalogModel))
				{
					readOnlyCollection.Add(child);
				}

				yield return parametersCatalogModel;
			}
		}
	}
}
