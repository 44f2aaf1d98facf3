/*
 * Holds a face's geometry, its feature and body ids, and outer edge loops added one generation at
 * a time.
 */
using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
  public interface IFace
  {
    Geometry Geometry { get; set; }

    uint CreatedByFeatureId { get; set; }

    uint SurfaceBodyId { get; set; }

    IEnumerable<EdgeLoop> OuterLoopGenerations { get; }

    void AddOuterLoopGeneration(EdgeLoop outerLoop);
  }
}
