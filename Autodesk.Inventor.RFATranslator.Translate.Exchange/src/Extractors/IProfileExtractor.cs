/*
 * Converts one Inventor Profile into a sequence of component Profile objects rather than a single
 * one.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IProfileExtractor
    {
        IEnumerable<Component.Profile> Extract(global::Inventor.Profile invProfile);
    }
}
