/*
 * Declares the ISketchPointExtractor implementation; its Extract method throws
 * NotImplementedException for every argument.
 */
using System;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SketchPointExtractor : ISketchPointExtractor
    {
        public Component.SketchPoint Extract(global::Inventor.SketchPoint invSkPoint)
        {
            throw new NotImplementedException("SketchPointExtractor.Extract");
        }
    }
}
