// Part of the Unity engine stand-in: namespaces src only imports (UnityEngine.AI, UnityEngine.Analytics): plain placeholders.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public const int AllAreas = -1;
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) { return AnalyticsResult.Ok; }
    }
}
