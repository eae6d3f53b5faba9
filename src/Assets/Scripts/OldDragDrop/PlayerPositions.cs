/*
 * An inspector-serialized wrapper around an array of position transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPositions
{
    public Transform[] positions;
}
