/*
 * Colours a sprite renderer and all sprite renderers under it, inactive ones too.
 */
using UnityEngine;

public static class SpriteRendererExtension
{
    public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c)
    {
        foreach (SpriteRenderer i in sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true))
            i.color = c;
    }
}
