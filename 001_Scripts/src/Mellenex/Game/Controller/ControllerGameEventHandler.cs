/*
 * Pairs an event id with the parameterless callback to run for it.
 */
using System;

namespace Mellenex.Game.Controller
{
    public struct ControllerGameEventHandler
    {
        public int mEventId;
        public Action mCall;
    }
}
