/*
 * Loft feature whose sections form a mixed list of ProfileAndSketch and EdgeLoop objects.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Loft : Feature
    {
        public List<object> Sections;

        public Loft(ElementManager elementManager) : base(elementManager)
        {
            this.Sections = new List<object>();
        }

        public override void Accept(IVisitor visitor)
        {
            // Visits the profiles of ProfileAndSketch sections and the EdgeLoop sections
            // themselves, in list order. Entries of any other type are skipped without error.
            foreach (object section in this.Sections)
            {
                if (section is ProfileAndSketch)
                {
                    foreach (Profile profile in (section as ProfileAndSketch).Profiles)
                    {
                        profile.Accept(visitor);
                    }
                    continue;
                }
                if (section is EdgeLoop)
                {
                    (section as EdgeLoop).Accept(visitor);
                }
            }
        }

        public override Feature.FeatureType Type =>
            Feature.FeatureType.Loft;
    }
}
