/*
 * Chain-of-responsibility link for monthly imports, taking a file name and holding a settable
 * successor.
 */
namespace QuareTix.MeteoSynModul
{
    public interface IMonthlyImportHandler
    {
        void SetSuccessor(IMonthlyImportHandler successor);
        void HandleRequest(string filename);
    }
}
