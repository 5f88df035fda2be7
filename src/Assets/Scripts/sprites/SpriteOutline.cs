/*
 * Every frame, in edit mode too, writes the outline flag and color to this MeshRenderer's property
 * block; disabling the component turns the outline off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour
{
	private MeshRenderer spriteRenderer;

	public Color color = Color.white;

	void OnEnable() {
		spriteRenderer = GetComponent<MeshRenderer> ();
		UpdateOutline(true);
	}

	void OnDisable() {
		UpdateOutline(false);
	}

	void Update() {
		UpdateOutline(true);
	}

	void UpdateOutline(bool outline) {
		// Reads the current block first so other per-renderer properties survive.
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();
		spriteRenderer.GetPropertyBlock(mpb);
		mpb.SetFloat("_Outline", outline ? 1f : 0);
		mpb.SetColor("_OutlineColor", color);
		spriteRenderer.SetPropertyBlock(mpb);
	}
}
