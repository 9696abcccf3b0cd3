// Stand-in for the maker's measurement API Agilent.Physics, which is not in the repository: the
// shim that a subscriber hands to a request's event in place of its own handler. The request
// holds the shim, and the shim forwards every call to the subscriber's handler.
using System;

namespace Agilent.Physics
{
    public class EventShim
    {
        private Delegate m_Target;

        private EventShim(Delegate target)
        {
            m_Target = target;
        }

        public static EventHandler Create(EventHandler target)
        {
            return new EventShim(target).Forward;
        }

        public static TriggerStateEventHandler Create(TriggerStateEventHandler target)
        {
            return new EventShim(target).Forward;
        }

        private void Forward(object source, EventArgs args)
        {
            m_Target.DynamicInvoke(source, args);
        }
    }
}
