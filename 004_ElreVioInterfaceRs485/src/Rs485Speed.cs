namespace ElreVio.InterfaceRs485;

/// <summary>
/// Скорость передачи по шине RS-485.
/// </summary>
public enum Rs485Speed : int
{
	/// <summary>
	/// 9600.
	/// </summary>
	[MultilingualDescription("Speed9600")]
	Sp9600 = 9600,
	/// <summary>
	/// 14400.
	/// </summary>
	[MultilingualDescription("Speed14400")]
	Sp14400 = 14400,
	/// <summary>
	/// 19200.
	/// </summary>
	[MultilingualDescription("Speed19200")]
	Sp19200 = 19200,
	/// <summary>
	/// 38400.
	/// </summary>
	[MultilingualDescription("Speed38400")]
	Sp38400 = 38400,
	/// <summary>
	/// 57600.
	/// </summary>
	[MultilingualDescription("Speed57600")]
	Sp57600 = 57600,
	/// <summary>
	/// 115200.
	/// </summary>
	[MultilingualDescription("Speed115200")]
	Sp115200 = 115200,
}
