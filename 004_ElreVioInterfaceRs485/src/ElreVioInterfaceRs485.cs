using System;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Validators;

namespace ElreVio.InterfaceRs485;

/// <summary>
/// Проверка списка параметров настройки устройства.
/// </summary>
public interface IValidatorChain
{
	/// <summary>
	/// Предоставляет валидатор для переменной.
	/// </summary>
	/// <returns>Валидатор для переменной.</returns>
	BaseValidator<IRs485VariableInfo> GetVariableValidator();

	/// <summary>
	/// Предоставляет валидатор для устройства.
	/// </summary>
	/// <returns>Валидатор для устройства.</returns>
	BaseValidator<IRs485DeviceInfo> GetDeviceValidator();
}

/// <summary>
/// Контроль четности.
/// </summary>
public enum Rs485Parity : int
{
	/// <summary>
	/// None.
	/// </summary>
	[MultilingualDescription("ParityNo")]
	No = 0,
	/// <summary>
	/// Odd.
	/// </summary>
	[MultilingualDescription("ParityOdd")]
	Odd = 1,
	/// <summary>
	/// Even.
	/// </summary>
	[MultilingualDescription("ParityEven")]
	Even = 2
}

/// <summary>
/// Счетчик стоп-битов.
/// </summary>
[Flags]
public enum Rs485StopBitsCount : int
{
	/// <summary>
	/// 1.
	/// </summary>
	[MultilingualDescription("Bits1")]
	Bits_1 = 0,
	/// <summary>
	/// 2.
	/// </summary>
	[MultilingualDescription("Bits2")]
	Bits_2 = 2
}
