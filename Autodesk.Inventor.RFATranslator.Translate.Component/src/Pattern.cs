namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Repeats the features PatternedFeatures at each occurrence transform; the identity
    /// occurrence is the features themselves and is not listed.
    /// </summary>
    [Serializable]
    public class Pattern : Feature
    {
        private System.Collections.Generic.ICollection<uint> _patternedFeatures = new List<uint>();
        private System.Collections.Generic.ICollection<Pattern.PatternOccurrence> _occurrences = new List<Pattern.PatternOccurrence>();

        public Pattern(ElementManager elementManager) : base(elementManager)
        {
        }

        /// <summary>
        /// Visits each occurrence transform before the base element.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            foreach (Pattern.PatternOccurrence occurrence in this._occurrences)
            {
                visitor.Visit(occurrence.Transform);
            }
            base.Accept(visitor);
        }

        public System.Collections.Generic.ICollection<uint> PatternedFeatures =>
            this._patternedFeatures;

        public System.Collections.Generic.ICollection<Pattern.PatternOccurrence> Occurrences =>
            this._occurrences;

        public override Feature.FeatureType Type =>
            Feature.FeatureType.Pattern;

        [Serializable]
        public class PatternOccurrence
        {
            public Matrix Transform { get; set; }
        }
    }
}
