// Stand-in for the 2DxFX sprite-effect components: plain components, since the effect is only
// drawing.
using UnityEngine;

public class _2dxFX_GrayScale : MonoBehaviour
{
}

public class _2dxFX_Color : MonoBehaviour
{
}

public class _2dxFX_Outline : MonoBehaviour
{
}
