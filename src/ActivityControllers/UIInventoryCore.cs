/*
 * Sort rule and inventory singleton for inventory code: CreateDateComparer orders items newest
 * first, and GameSingleton is one shared ItemInventory whose offset is 13.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;

namespace ActivityControllers
{
    class CreateDateComparer : IComparer<IvtrItem>
    {
        public int Compare(IvtrItem g, IvtrItem k)
        {
            // Arguments are compared in reverse, so a larger CreateDate sorts earlier.
            return k.CreateDate.CompareTo(g.CreateDate);
        }
    }
	
	class GameSingleton : ItemInventory
    {
        private GameSingleton()
        {
            this.SetOffset(13);
        }

        public static new GameSingleton GetZeroTypeBagItems()
        {
            if (GameSingleton.instance == null)
            {
                GameSingleton.instance = new GameSingleton();
            }
            return GameSingleton.instance;
        }

        private static GameSingleton instance = new GameSingleton();
    }
}
