//------------------------------------------------------------
// Written by hand for this build: the ILoginUI event ids that ILoginUI_Gen (Gen_ILoginUI_EventInterface.cs) sends.
//------------------------------------------------------------

using TEngine;

namespace GameLogic
{
    public static class ILoginUI_Event
    {
        /// <summary>
        /// Ids are derived from these strings, so senders and listeners must use the same strings.
        /// </summary>
        public static readonly int OnRoleLogin = RuntimeId.ToRuntimeId("ILoginUI_Event.OnRoleLogin");
        public static readonly int OnRoleLoginOut = RuntimeId.ToRuntimeId("ILoginUI_Event.OnRoleLoginOut");
    }
}
