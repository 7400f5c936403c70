/*
 * Lists JSON token kinds; NONE is 12, while the default value 0 is CURLY_OPEN.
 */
namespace VoxelBusters.Utility
{
	public enum eJSONToken
	{
		CURLY_OPEN,
		CURLY_CLOSE,
		SQUARED_OPEN,
		SQUARED_CLOSE,
		COLON,
		COMMA,
		STRING,
		NUMBER,
		WHITE_SPACE,
		TRUE,
		FALSE,
		NULL,
		NONE
	}
}
