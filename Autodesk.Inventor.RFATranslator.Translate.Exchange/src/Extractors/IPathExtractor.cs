/*
 * Converts a whole Inventor Path into a sequence of component path entities.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IPathExtractor
    {
        IEnumerable<Component.PathEntity> Extract(global::Inventor.Path invPath);
    }
}
