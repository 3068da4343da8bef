/*
 * The abstract base keeps one successor handler, set through SetSuccessor. DWdImportHandler
 * answers HandleRequest by writing its own class name, DWdImportHandler, to the console, without
 * reading the file name.
 */
using System.Reflection;
using System;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    ///     Abstract class for MonthlyImportHandlers.
    /// </summary>
    public abstract class MonthlyImportHandler
    {
        private IMonthlyImportHandler _successor;

        public abstract void HandleRequest(string filename);

        public void SetSuccessor(IMonthlyImportHandler successor)
        {
            _successor = successor;
        }
    }

    public class DWdImportHandler : MonthlyImportHandler, IMonthlyImportHandler
    {
        public override void HandleRequest(string filename)
        {
            var consoleMessage = MethodBase.GetCurrentMethod().ReflectedType.Name;

            Console.WriteLine(consoleMessage);
        }
    }
}
