/*
 * Contract with a single AbortAll query that returns a bool.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
    public interface IRFAProgressController
    {
        bool AbortAll();
    }
}
