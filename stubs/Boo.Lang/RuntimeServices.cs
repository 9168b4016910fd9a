// Replacement for the Boo runtime (Boo.Lang): the equality operator that the compiled UnityScript calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			// Boo's version also equates numbers of different types; plain Equals does not.
			return Equals(lhs, rhs);
		}
	}
}
