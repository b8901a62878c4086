using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.InterfaceRs485.Factories;

/// <summary>
/// Абстрактная фабрика создания экземпляров интерфейса RS-485 MODBUS-Master.
/// </summary>
internal interface IInterfaceRs485ModelFactory
{
	/// <summary>
	/// Создает новый экземпляр модели RS-485 MODBUS-Master в указанной позиции.
	/// </summary>
	/// <param name="slotNumber">Номер слота, в который устанавливается модуль.</param>
	/// <param name="host">Интерфейс запрашивающего модели модуля.</param>
	/// <param name="nodeContainerFactory">Фабрика контейнеров узлов дерева конфигурации.</param>
	/// <param name="parentModelInfo">Владелец.</param>
	/// <returns>Новый экземпляр модели RS-485 MODBUS-Master.</returns>
	BaseInterfaceRs485Model CreateInterfaceRs485Model(int slotNumber,
		IModuleInterfaceHost host,
		INodeContainerFactory nodeContainerFactory,
		IModelInfo? parentModelInfo = null);
}
