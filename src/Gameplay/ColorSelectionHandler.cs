/*
 * Item mediator carrying the callback that color rows call with a color id, or -1.
 */
using System;
using DanceGame;

namespace Gameplay
{
    public class ColorSelectionHandler : ItemMediator
    {
        public Action<int> SelectedCallback;
    }
}
