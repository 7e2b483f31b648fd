// Stand-in for the Firebase SDK: TablaLogrosScripts only imports these three namespaces, and a
// namespace needs one type to exist.
namespace Firebase
{
    internal static class Espacio
    {
    }
}

namespace Firebase.Messaging
{
    internal static class Espacio
    {
    }
}

namespace Firebase.Invites
{
    internal static class Espacio
    {
    }
}
