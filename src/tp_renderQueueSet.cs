/*
 * At start, sets the render queue on this object's renderer, or on every renderer in it and its
 * children when setChild is on. isSharedMaterial chooses shared materials, which affect every user
 * of them, or the per-renderer material copies; null materials are skipped.
 */
using UnityEngine;

[AddComponentMenu("ArtCode/Set RenderQueue")]
public class tp_renderQueueSet : MonoBehaviour {
    public bool setChild = false;
    public int queue = 2000;
    public bool isSharedMaterial = true;

	// Use this for initialization
	void Start () {
        if (setChild) {
            Renderer[] rendChildren = gameObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer rendChild in rendChildren) {
                _SetRenderQueue(rendChild, queue);
            }
        } else if (null != renderer) {
            _SetRenderQueue(renderer, queue);     
        }
	}

    void _SetRenderQueue(Renderer renderer,int num) {
        Material[] materials = isSharedMaterial ? renderer.sharedMaterials : renderer.materials;
        if (materials != null) {
            foreach (Material material in materials) {
                if (null != material) {
                    material.renderQueue = num;
                }
            }
        }
    }
}
