/*
 * Brick colors as single bits, so one value can combine several.
 */
using System;

[Flags]
public enum BrickColor
{
    Yellow = 1,
    Red = 2,
    Green = 4,
    Blue = 8
}
