/*
 * Serializable holder for a single string field, localCode, and nothing else.
 */
using System;

[Serializable]
public class LocalData
{
    public string localCode;
}
