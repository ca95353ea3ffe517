/*
 * Inspector-editable pairing of a sprite with an integer Length.
 */
using UnityEngine;
using System;

[Serializable]
public class CounterSprites
{
    public Sprite RefSprite;
    public int Length;
}
