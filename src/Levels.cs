/*
 * Groups seven float fields; Serializable lets Unity save them when this class is a serialized
 * field.
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
    public float horsespeed1;
    public float horsespeed2;
    public float horsespeed3;
    public float horsespeed4;
    public float horsespeed5;
    public float horsespeed6;
    public float horsespeed7;
}
