/*
 * Pixelates the camera image by copying each frame into a w-pixel-wide temporary texture with
 * point filtering, then stretching it back over the screen.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/PixelBoy")]
public class PixelBoy : MonoBehaviour
{
    public int w = 720;
    private int h;

    protected void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
    }

    void Update()
    {
        // Height follows the main camera's aspect: at 1920x1080 the ratio is 0.5625, so w 720
        // gives h 405.
        float ratio = 1f * Camera.main.pixelHeight / Camera.main.pixelWidth;
        h = Mathf.RoundToInt(w * ratio);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        source.filterMode = FilterMode.Point;
        RenderTexture buffer = RenderTexture.GetTemporary(w, h, -1);
        buffer.filterMode = FilterMode.Point;
        Graphics.Blit(source, buffer);
        Graphics.Blit(buffer, destination);
        RenderTexture.ReleaseTemporary(buffer);
    }
}
