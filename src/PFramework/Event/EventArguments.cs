// What an event handler receives: the values passed to Peach.PublishEvent, read with Get<T>(index).
namespace PFramework.Event
{
    public class EventArguments : Arguments
    {
        public string EventName { get; }

        public EventArguments(string eventName, object[] args) : base(args)
        {
            EventName = eventName;
        }
    }
}
