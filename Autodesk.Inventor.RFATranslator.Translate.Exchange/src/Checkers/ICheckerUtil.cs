using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    /// <summary>
    /// Shared profile and path tests used by the detailed checkers. Each returns true when the
    /// check passes.
    /// </summary>
    internal interface ICheckerUtil
    {
        /// <summary>
        /// Checks if Profile's paths are all closed.
        /// </summary>
        /// <param name="invProfile">The exported Profile.</param>
        /// <returns>True if the profile path is closed.</returns>
        bool CheckProfilePathClosed(Profile invProfile);

        /// <summary>
        /// Checks if a Profile's ProfileEntities are all generics.
        /// </summary>
        /// <param name="invProfile">The exported Profile.</param>
        /// <returns>True if Profile's ProfileEntities are all generics.</returns>
        bool CheckProfileEntityType(Profile invProfile);

        /// <summary>
        /// Checks if path's PathEntities are all generics.
        /// </summary>
        /// <param name="invPath">The exported path.</param>
        /// <returns>True if path's PathEntity are all generics.</returns>
        bool CheckPathEntityType(global::Inventor.Path invPath);
    }
}
