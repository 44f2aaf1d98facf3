namespace RFATranslator.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Xunit;
    using Code = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;
    using Status = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.Status;

    public class ComponentSettingsTests
    {
        [Fact]
        public void ExtrusionDefsPickPlanesAndParametersByDirection()
        {
            var em = new ElementManager();
            foreach (Element e in new Element[] { new Sketch { Id = 1, SketchPlaneId = 2 }, new Sketch { Id = 4 }, new PlanarFace { Id = 2, AlignedRefPlaneId = 3 }, new ReferencePlane { Id = 3 } })
            {
                em.RegisterElement(e);
            }
            var distance = new Extrusion.ExtrusionDistanceDef(em) { SketchId = 1, ParamId = 7, Direction = Feature.FeatureExtentDirection.Negative };
            Assert.Equal(new uint[] { 7, 0, 0, 3 }, new[] { distance.GetExtrudeParameterId(), distance.GetStartOffsetParameterId(), distance.GetEndOffsetParameterId(), distance.GetAlignedStartRefPlaneId() });
            distance.Direction = Feature.FeatureExtentDirection.Symmetric;
            Assert.Equal(new uint[] { 0, 7, 7, 0 }, new[] { distance.GetExtrudeParameterId(), distance.GetStartOffsetParameterId(), distance.GetEndOffsetParameterId(), distance.GetAlignedStartRefPlaneId() });
            distance.Direction = Feature.FeatureExtentDirection.Positive;
            distance.SketchId = 4;
            Assert.Equal(Element.InvalidId, distance.GetAlignedStartRefPlaneId());

            var between = new Extrusion.ExtrusionBetweenDef(em) { ToPlanarEntityId = 2 };
            Assert.Equal(new uint[] { 0, 3 }, new[] { between.GetAlignedStartRefPlaneId(), between.GetAlignedEndRefPlaneId() });
            between.FromPlanarEntityId = 3;
            Assert.Equal(3u, between.GetAlignedStartRefPlaneId());
            var to = new Extrusion.ExtrusionToDef(em) { SketchId = 1, ToPlanarEntityId = 3 };
            Assert.Equal(new uint[] { 3, 3 }, new[] { to.GetAlignedStartRefPlaneId(), to.GetAlignedEndRefPlaneId() });
            var asymmetric = new Extrusion.ExtrusionAsymmetricDistanceDef(em) { Param1Id = 8, Param2Id = 9, StartOffsetParamId = 10, EndOffsetParamId = 11 };
            Assert.Equal(new uint[] { 9, 8, 10, 11, 0 }, new[] { asymmetric.GetStartOffsetParameterId(), asymmetric.GetEndOffsetParameterId(), asymmetric.GetAssociateStartParameterId(), asymmetric.GetAssociateEndParameterId(), asymmetric.GetExtrudeParameterId() });
        }

        [Theory]
        [InlineData(Code.Undefined, Status.Unknown)]
        [InlineData(Code.Ok, Status.Ok)]
        [InlineData(Code.ErrorBegin, Status.Unknown)]
        [InlineData(Code.ErrorUnknown, Status.Error)]
        [InlineData(Code.WarningCreatorParamFormulaInvalid, Status.Warning)]
        [InlineData(Code.RevitFailureError, Status.Information)]
        [InlineData(Code.InternalError, Status.Fatal)]
        [InlineData(Code.FatalEnd, Status.Unknown)]
        [InlineData(Code.Unknown, Status.Error)]
        [InlineData(Code.ExtractSketchPlaneFailed, Status.Warning)]
        public void GetStatusReadsTheRanges(Code code, Status status)
        {
            Assert.Equal(status, ErrorDefinitions.GetStatus(code));
        }

        [Fact]
        public void CodesAreDistinctAndStatusesRankBySeverity()
        {
            var shared = Enum.GetNames<Code>().GroupBy(Enum.Parse<Code>).Where(g => g.Count() > 1).Select(g => string.Join("=", g.OrderBy(n => n)));
            Assert.Equal(new[] { "ErrorUndefined=Undefined" }, shared);
            Assert.True(default(Status) < Status.Normal && Status.Information < Status.Normal && Status.Normal < Status.Warning && Status.Error < Status.Fatal);
        }

        [Fact]
        public void DerivedSubstituteSettingsComeBackWholeFromXml()
        {
            var data = new DerivedSubstituteData { CADFilePath = "part.ipt.sat", SingleFamilyType = "Type A", BimComponentDescription = new BIMComponentDescription { FamilyType = "Type A" } };
            data.ParameterManager.AddParameter(new Parameter { Id = 1, Name = "Width", Expression = "d0 * 2", IsFormulaExpression = true, NumericalValue = 2.5, Units = Parameter.UnitsType.Length, NeedExportToRevit = true, Dependents = { 3 } });
            var location = new BIMConnector.AbsoluteConnectorLocation { Origin = new Point { X = 1, Y = 2, Z = 3 }, Direction = new Vector { Z = -1 } };
            var duct = new BIMConnector.BIMDuctConnectorDefinition { ConnectorShape = BIMConnector.BIMConnectorShape.Circular, Location = location, DiameterParameterId = 1, FlowValueExpression = "5 l/s", LossMethod = BIMConnector.BIMDuctLossMethodType.Fixed };
            data.Connectors = new List<BIMConnector> { new BIMConnector { Id = 2, DefinitionType = BIMConnector.BIMConnectorDefinitionType.Duct, Definition = duct } };
            data.ConnectorLinks = new List<BIMConnectorLink> { new BIMConnectorLink { Id = 4, connectorId1 = 2, connectorId2 = 2 } };
            var settings = new DerivedSubstituteRFAExportSettings { FilePath = "part.rfa", Data = data };

            var serializer = new XmlSerializer(typeof(DerivedSubstituteRFAExportSettings));
            var xml = new StringWriter();
            serializer.Serialize(xml, settings);
            var back = (DerivedSubstituteRFAExportSettings)serializer.Deserialize(new StringReader(xml.ToString()));
            var again = new StringWriter();
            serializer.Serialize(again, back);

            Assert.Equal(xml.ToString(), again.ToString());
            Assert.Equal("Type A", back.Data.BimComponentDescription.FamilyType);
            Assert.Equal(new uint[] { 3 }, back.Data.ParameterManager.Parameters.Single().Dependents);
            var backDuct = Assert.IsType<BIMConnector.BIMDuctConnectorDefinition>(back.Data.Connectors.Single().Definition);
            Assert.Equal(BIMConnector.BIMConnectorShape.Round, backDuct.ConnectorShape);
            Assert.Equal(3, Assert.IsType<BIMConnector.AbsoluteConnectorLocation>(backDuct.Location).Origin.Z);
            Assert.Equal(2u, back.Data.ConnectorLinks.Single().connectorId2);
        }
    }
}
