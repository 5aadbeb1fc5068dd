/*
 * Sealed class with only an empty public constructor and no members.
 */
using UnityEngine;

public sealed class Protocol
{
    public Protocol()
    {
    }
}
