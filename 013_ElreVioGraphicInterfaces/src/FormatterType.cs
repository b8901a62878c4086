/*
 * Lists the formatter kinds as byte values, with Default as zero.
 */
namespace ElreVio.GraphicInterfaces
{
	public enum FormatterType : byte
	{
		Default = 0,
		Byte = 1,
		Image = 2,
		ScreenId = 3,
		Enum = 4,
		AccessLevelsEnum = 5,
	}
}
