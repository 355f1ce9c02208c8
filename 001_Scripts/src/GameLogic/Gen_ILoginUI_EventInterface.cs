/*
 * Implements the login UI event interface by forwarding each call to the injected dispatcher under
 * its matching event ID, passing the reconnect flag where there is one.
 */
using TEngine;

namespace GameLogic;

 [EventInterfaceImp(EEventGroup.GroupUI)]
    public class ILoginUI_Gen:ILoginUI

    {

        private EventDispatcher _dispatcher;
        public ILoginUI_Gen(EventDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }
     public void OnRoleLogin(bool isReconnect)
    {
        _dispatcher.Send<bool>(ILoginUI_Event.OnRoleLogin,isReconnect);
        
    }public void OnRoleLoginOut()
    {
        _dispatcher.Send(ILoginUI_Event.OnRoleLoginOut);
        
    }

    }
