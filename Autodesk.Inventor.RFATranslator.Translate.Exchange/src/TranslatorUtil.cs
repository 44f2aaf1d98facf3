/*
 * Keeps one RCE path in static state; GetRCEPath returns the last value passed to SetRCEPath, or
 * null before any call.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
    public static class TranslatorUtil
    {
        private static string RCEPath;
        public static void SetRCEPath(string rcePath)
        {
            RCEPath = rcePath;
        }
        public static string GetRCEPath()
        {
            return RCEPath;
        }
    }
}
