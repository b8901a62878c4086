namespace ElreVio.InterfaceRs485;

/// <summary>
/// Количество битов данных.
/// </summary>
public enum Rs485DataBits : int
{
	/// <summary>
	/// 7.
	/// </summary>
	[MultilingualDescription("Bits7")]
	Bits_7 = 7,
	/// <summary>
	/// 8.
	/// </summary>
	[MultilingualDescription("Bits8")]
	Bits_8 = 8
}
