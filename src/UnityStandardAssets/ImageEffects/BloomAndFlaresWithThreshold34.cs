/*
 * Two serializable enums with explicit values: three lens-flare styles and a basic-or-complex
 * tweak mode.
 */
using System;
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
    [Serializable]
    public enum LensflareStyle34
    {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }


    [Serializable]
    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1,
    }
}
