/*
 * Converts an Inventor ProfilePath into a mutable list of component profile entities.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IProfilePathExtractor
    {
        List<Component.ProfileEntity> Extract(global::Inventor.ProfilePath invProfilePath);
    }
}
