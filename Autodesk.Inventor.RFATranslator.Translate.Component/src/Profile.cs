namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A sketch profile: one list of entities per closed path.
    /// </summary>
    [Serializable]
    public class Profile
    {
        public List<List<ProfileEntity>> ProfilePaths { get; set; }

        public void Accept(IVisitor visitor)
        {
            foreach (List<ProfileEntity> path in this.ProfilePaths)
            {
                foreach (ProfileEntity entity in path)
                {
                    entity.Geometry.Accept(visitor);
                }
            }
        }
    }
}
