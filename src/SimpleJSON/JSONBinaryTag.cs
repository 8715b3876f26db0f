/*
 * Seven JSON node tags numbered one to seven; the default value zero names none.
 */
using System;
#pragma warning disable 219, 252

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
