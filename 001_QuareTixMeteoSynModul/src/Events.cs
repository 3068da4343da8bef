
/*
 * Event payload types handed to DomainEvents.Raise, which passes each one to the handlers and
 * callbacks registered for its type; each class carries a single settable property and no
 * behavior.
 */
namespace QuareTix.MeteoSynModul
{
    public class LocationIsSelected : IDomainEvent
    {
        public Location Location { get; set; }
    }

    public class ShowHelpId : IDomainEvent
    {
        public string Id { get; set; }
    }

    public class SetHelpId : IDomainEvent
    {
        public string Id { get; set; }
    }

    public class DomainMessage : IDomainEvent
    {
        public string Content { get; set; }
    }

    public class CountryIsUpdated : IDomainEvent
    {
        public string CountryCode { get; set; }
    }

    public class ErrorOccured : IDomainEvent
    {
        public string Message { get; set; }
    }

    public class Notice : IDomainEvent
    {
        public string Message { get; set; }
    }
}
