/*
 * Per-variant node size and spacing in world units, which NodeVarientContainer multiplies by the
 * row and column counts.
 */
using UnityEngine;

public class NodeVarientData : ScriptableObject
{
    public NodeVarient NodeVarient;

    [Range(0.0f, 5.0f)]
    public float NodeWidth;
    [Range(0.0f, 5.0f)]
    public float NodeHeight;

    [Range(0.0f, 2.0f)]
    public float DeltaX;

    [Range(0.0f, 2.0f)]
    public float DeltaY;
}
