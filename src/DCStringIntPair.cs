/*
 * Serializable pair of a string key and an int value.
 */
using System;

[Serializable]
public class DCStringIntPair
{
    public string key;
    public int val;
}
