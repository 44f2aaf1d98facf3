/*
 * Holds one process-wide InventorServer reference in a static settable property.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
    internal static class GlobalCache
    {
        public static InventorServer InventorServer { get; set; }
    }
}
