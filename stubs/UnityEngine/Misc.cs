// Part of the Unity engine stand-in: namespaces src only imports (UnityEngine.AI, UnityEngine.Analytics): plain placeholders.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
    }
}
