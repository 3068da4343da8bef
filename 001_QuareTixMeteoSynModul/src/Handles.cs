/*
 * Handler contract: an implementer processes one kind of domain event T.
 */
namespace QuareTix.MeteoSynModul
{
    public interface Handles<T> where T : IDomainEvent
    {
        void Handle(T args);
    }
}
