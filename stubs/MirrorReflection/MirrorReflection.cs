// Replaces the Unity-wiki MirrorReflection script (only its static m_ReflectionTexture is used, by ReflectionCameraControl); a plain stand-in that holds the texture and renders nothing.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
    /// <summary>The reflection render target; stays null until something assigns it, as no mirror renders here.</summary>
    public static RenderTexture m_ReflectionTexture;
}
