using System;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    /// <summary>
    /// An entity is generic when the extractor factories have an extractor for its type (line, arc
    /// or circle); they throw NotSupportedException for any other type. COM failures are left to
    /// the calling checker.
    /// </summary>
    internal class CheckerUtil : ICheckerUtil
    {
        private ISketchEntityExtractorFactory _sketchEntityExtractorFactory;
        private ISketchEntity3DExtractorFactory _sketchEntity3DExtractorFactory;

        public CheckerUtil(ISketchEntityExtractorFactory sketchEntityExtractorFactory,
                           ISketchEntity3DExtractorFactory sketchEntity3DExtractorFactory)
        {
            _sketchEntityExtractorFactory = sketchEntityExtractorFactory;
            _sketchEntity3DExtractorFactory = sketchEntity3DExtractorFactory;
        }

        public bool CheckProfilePathClosed(global::Inventor.Profile invProfile)
        {
            foreach (ProfilePath invProfilePath in invProfile)
            {
                if (!invProfilePath.Closed)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CheckProfileEntityType(global::Inventor.Profile invProfile)
        {
            foreach (ProfilePath invProfilePath in invProfile)
            {
                foreach (global::Inventor.ProfileEntity invProfileEntity in invProfilePath)
                {
                    if (!IsGenericSketchEntity(invProfileEntity.SketchEntity))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool CheckPathEntityType(global::Inventor.Path invPath)
        {
            foreach (global::Inventor.PathEntity invPathEntity in invPath)
            {
                if (!IsGenericSketchEntity(invPathEntity.SketchEntity))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 2D entities go to the sketch entity factory and 3D ones to the 3D factory; anything else
        /// is not generic.
        /// </summary>
        private bool IsGenericSketchEntity(object invSketchEntity)
        {
            try
            {
                if (invSketchEntity is SketchEntity invSketchEntity2D)
                {
                    _sketchEntityExtractorFactory.GetSketchEntityExtractor(invSketchEntity2D.Type);
                    return true;
                }
                if (invSketchEntity is SketchEntity3D invSketchEntity3D)
                {
                    _sketchEntity3DExtractorFactory.GetSketchEntity3DExtractor(invSketchEntity3D.Type);
                    return true;
                }
            }
            catch (NotSupportedException)
            {
            }
            return false;
        }
    }
}
