using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites indexed by type: one a tool, small and big.
/// </summary>
[Serializable]
public class SpriteCollections
{
    public List<Sprite> toolSprites;
    public List<Sprite> toolSpritesBig;
}
