/*
 * A domain event carrying a text and an integer progress value.
 */
namespace QuareTix.MeteoSynModul {
    public class ProgressMessage : IDomainEvent {
        public string Content { get; set; }
        public int Progress { get; set; }
    }
}
