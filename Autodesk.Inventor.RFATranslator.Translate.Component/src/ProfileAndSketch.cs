/*
 * Pairs a sketch id with a set of profiles; Loft keeps such pairs as sections and visits their
 * profiles.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ProfileAndSketch
    {
        public uint SketchId;
        public System.Collections.Generic.IEnumerable<Profile> Profiles { get; set; }
    }
}
