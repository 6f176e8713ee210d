/*
 * Base for image-effect components. It disables itself when image effects or the subclass's shader
 * are unsupported. It creates its material from that shader on first use and destroys the material
 * when disabled.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class PostProcessBase: MonoBehaviour {

	protected Shader shader;
	protected Material material {
		get {
			if (m_Material == null){
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		} 
	}

	Material m_Material;


	protected void OnEnable () {
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		if (!shader || !shader.isSupported)
			enabled = false;
	}
	
	protected void OnDisable () {
		if (m_Material)
			DestroyImmediate (m_Material);
	}
}
