/*
 * Two enums with explicit values: a two-way blend mode and a three-state HDR setting.
 */
using UnityEngine;


namespace UnityStandardAssets.ImageEffects
{
    public enum BloomScreenBlendMode
    {
        Screen = 0,
        Add = 1,
    }

    public enum HDRBloomMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }
}
