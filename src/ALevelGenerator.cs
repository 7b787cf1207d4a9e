using UnityEngine;

/// <summary>
/// Lays out the bricks of a level; GenerateBABLevel runs it from a script.
/// </summary>
public abstract class ALevelGenerator : MonoBehaviour
{
    public abstract void GenerateLevel();
}
