// Stand-in for Boo.Lang's runtime services: only the call the game's scripts make.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's string plus any value: the string followed by the value's text.</summary>
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}
