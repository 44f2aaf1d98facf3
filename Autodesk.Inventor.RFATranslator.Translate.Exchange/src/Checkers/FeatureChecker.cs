/*
 * Bundles the unsupported, general and detailed checkers chosen for one feature type.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal class FeatureChecker
    {
        public IFeatureChecker UnsupportedChecker;
        public IFeatureChecker GeneralChecker;
        public IFeatureChecker DetailedChecker;
    }
}
