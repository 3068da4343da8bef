namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Marks the views; MeteoIoC registers every class that carries it.
    /// </summary>
    public interface IView
    {
    }
}
