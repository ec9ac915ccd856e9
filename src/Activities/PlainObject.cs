/*
 * A chart object that adds nothing to its base.
 */
using UnityEngine;

namespace Activities
{
    internal class PlainObject : ChartObject
    {
        public PlainObject()
        {

        }
    }
}
