/*
 * Keeps strVazio, a writable static field starting as string.Empty.
 */
namespace QualaLor
{
	public partial class CStringMistas
	{
		public static string strVazio = string.Empty;
	}
}
