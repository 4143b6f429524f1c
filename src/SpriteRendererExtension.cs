using UnityEngine;

/// <summary>
/// This class contain the extended methods of SpriteRenderer component.
/// </summary>
public static class SpriteRendererExtension 
{
	/// <summary>
	/// Sets the color within the sprite renderer and coloured the children.
	/// </summary>
	/// <param name="sRenderer">S renderer.</param>
	/// <param name="c">C.</param>
	public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c)
	{
		
		// Passing true includes inactive children, and the renderer's own object is included, so
		// it also gets c.
		foreach (SpriteRenderer sr in sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true))
		{
			sr.color = c; 
			
		}
		
	}
}
