namespace QuareTix.Common
{
    /// <summary>
    /// The configurator that styles the module's controls.
    /// </summary>
    public interface IGuiConfigurator
    {
    }
}
