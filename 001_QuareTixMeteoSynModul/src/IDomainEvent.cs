namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Marks the messages that DomainEvents raises and Handles&lt;T&gt; receives.
    /// </summary>
    public interface IDomainEvent
    {
    }
}
