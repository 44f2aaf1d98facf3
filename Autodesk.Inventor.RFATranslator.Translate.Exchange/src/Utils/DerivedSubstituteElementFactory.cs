/*
 * Builds a DerivedSubstituteData result by handing out new component objects and registering
 * elements into it. Each factory owns one DerivedSubstituteData, created in the constructor, and
 * GetDerivedSubstituteData and GetParameterManager return that same instance. Registering an
 * element gives it the next id from a counter that starts at 1, so the first two elements
 * registered get ids 1 and 2. The Create methods do not register what they return.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal class DerivedSubstituteElementFactory :
        IDerivedSubstituteElementFactory, IElementRegister, IParameterFactory, IBIMConnectorFactory, IBIMConnectorLinkFactory, IBIMComponentDescriptionFactory
    {
        #region Element Register

        public void RegisterElement(Element element)
        {
            RegisterElementId(element);
        }

        public void RegisterElement(PlanarFace planarFace)
        {
            // Not implemented.
        }

        public void RegisterElement(ReferencePlane referencePlane, bool isCoordinateSystemElement)
        {
            // Not implemented.
        }

        /// <summary>
        /// Parameters get an id like other elements and are also added to the ParameterManager,
        /// even when they already held a valid id.
        /// </summary>
        public void RegisterElement(Parameter parameter)
        {
            RegisterElementId(parameter);

            _DerivedSubstituteData.ParameterManager.AddParameter(parameter);
        }

        private void RegisterElementId(Element element)
        {
            // An element that already holds a valid id keeps it and is not added to the
            // ElementManager again.
            if (element.Id != Element.InvalidId)
            {
                return;
            }

            element.Id = GetNextElementId();
            _DerivedSubstituteData.ElementManager.RegisterElement(element);
        }

        #endregion Element Register

        #region Factory

        public ParameterManager GetParameterManager()
        {
            return _DerivedSubstituteData.ParameterManager;
        }

        public Parameter CreateParameter()
        {
            return new Parameter();
        }

        public BIMConnectorLink CreateBIMConnectorLink()
        {
            return new BIMConnectorLink();
        }

        public BIMComponentDescription CreateBIMComponentDescription()
        {
            return new BIMComponentDescription();
        }

        #endregion Factory

        #region Result

        public DerivedSubstituteData GetDerivedSubstituteData()
        {
            return _DerivedSubstituteData;
        }

        #endregion Result

        #region BIMConnector

        public BIMConnector CreateBIMConnector()
        {
            return new BIMConnector();
        }

        #endregion BIMConnector

        private uint GetNextElementId()
        {
            // Post-increment returns the current value and then advances it, so with the counter
            // at 1 the call yields 1 and leaves 2.
            return _NewElementId++;
        }

        /// <summary>
        /// During creation of a new element the id must be valid.
        /// This method should be called at the beginning of a new creation process.
        /// </summary>
        private void ResetElementId()
        {
            // Only the constructor calls this, so ids keep rising for the whole lifetime of the
            // factory.
            _NewElementId = 1;
        }

        private uint _NewElementId;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DerivedSubstituteElementFactory()
        {
            _DerivedSubstituteData = new DerivedSubstituteData();

            ResetElementId();
        }

        private DerivedSubstituteData _DerivedSubstituteData = null;
    }
}
