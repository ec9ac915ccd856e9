/*
 * Tracks a single current world in static state. Each new world becomes current as soon as it is
 * constructed, after the outgoing world's type is saved, and it starts with state id 0.
 */
namespace Gameplay
{
    using ListItems;
    using System;
    using System.Runtime.CompilerServices;

    internal abstract class WorldBase
    {
        private static WorldBase current;
        private static Metadata.WorldType currentType;
        private int stateId;

        [CompilerGenerated]
        public abstract Metadata.WorldType WorldType();
        protected WorldBase()
        {
            // CurrentType therefore holds the previous world's type, not this one's: entering a
            // wait room from a play room leaves it at PlayRoom. With no previous world it keeps
            // its earlier value.
            if (Current() != null)
            {
                SetCurrentType(Current().WorldType());
            }
            SetCurrent(this);
            this.SetStateId(0);
        }

        public override string ToString()
        {
            return string.Format("Type={0}", WorldType().ToString());
        }

        [CompilerGenerated]
        public static WorldBase Current()
        {
            return current;
        }

        [CompilerGenerated]
        private static void SetCurrent(WorldBase world)
        {
            current = world;
        }

        [CompilerGenerated]
        public static Metadata.WorldType CurrentType()
        {
            return currentType;
        }

        [CompilerGenerated]
        public static void SetCurrentType(Metadata.WorldType type)
        {
            currentType = type;
        }

        [CompilerGenerated]
        public int StateId()
        {
            return this.stateId;
        }

        [CompilerGenerated]
        public void SetStateId(int id)
        {
            this.stateId = id;
        }
    }
}
