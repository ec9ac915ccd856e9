/*
 * Abstract VirtualObjectManager subclass that adds only a protected parameterless constructor.
 */
using Metadata;
using UnityEngine;

internal abstract class SolidObjectManager : VirtualObjectManager
{
    protected SolidObjectManager()
    {
    }
}
