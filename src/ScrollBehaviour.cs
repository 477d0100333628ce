/*
 * Scrolls one material's texture offset by uvAnimationRate per second, applied after other updates
 * each frame.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour 
{
    // Scroll main texture based on time
	public int materialIndex = 0;

	public Vector2 uvAnimationRate = new Vector2 (1.0f, 0.0f);
	public string textureName = "_MainTex";

	Vector2 uvOffset = Vector2.zero;

    void LateUpdate() 
    {
        // The offset keeps growing even while hidden; a rate of (1,0) gives an x offset of 0.5
        // after half a second.
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (renderer.enabled)
        {
            renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
