/*
 * Flips face culling only while this mirror camera renders, and resets it after rendering and on
 * destroy.
 */
using UnityEngine;

public class ReflectionCameraControl : MonoBehaviour {
	
	void OnPreRender () {
		GL.SetRevertBackfacing (true);	
	}
	
	void OnPostRender () {
		GetComponent<Camera>().targetTexture = MirrorReflection.m_ReflectionTexture;
		GL.SetRevertBackfacing (false);
	}
	void OnDestroy(){
		GL.SetRevertBackfacing (false);
	}
}
