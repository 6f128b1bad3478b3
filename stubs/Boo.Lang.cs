// Stand-in for Boo.Lang's RuntimeServices, whose package no registry here serves: only the member
// that game.cs calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }
    }
}
