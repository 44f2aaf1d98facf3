namespace RFATranslator.Tests
{
    using System;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors;
    using Xunit;
    using UnitsType = Autodesk.Inventor.RFATranslator.Translate.Component.Parameter.UnitsType;

    public class ParameterUtilsTests
    {
        private readonly ParameterUtils utils = new ParameterUtils(new Inventor.UnitsOfMeasure());

        [Theory]
        [InlineData("2 ul * d0 + 90 deg", "2 * d0 + 90°")]
        [InlineData("ceil(PI; 2 in) - floor(d1) * 3 ft", "roundup(pi(), 2\") - rounddown(d1) * 3'")]
        [InlineData("12.5 l/s", "12.5 L/s")]
        [InlineData("100 Pa", "100 Pa")]
        [InlineData("1.5707963267948966 rad", "90°")]
        [InlineData("d10 * 2 mm^2", "d10 * 2 mm²")]
        public void ExpressionsComeOutInRevitSyntax(string inventor, string revit)
        {
            Assert.Equal(revit, this.utils.InvExpressionToRevit(inventor));
        }

        [Fact]
        public void OnlyParameterNamesMakeAnExpressionDriven()
        {
            Assert.True(this.utils.HasDrivenByParameters("d0 * 2"));
            Assert.True(this.utils.HasDrivenByParameters("-Extrusion_1"));
            Assert.False(this.utils.HasDrivenByParameters("sqrt(2 in) + PI"));
            Assert.False(this.utils.HasDrivenByParameters("10 mm"));
        }

        [Fact]
        public void ConstantsAreWrittenInDatabaseUnitsOfTheirType()
        {
            Assert.Equal("2.5 cm", this.utils.InvConstExpressionToRevit(2.5, "mm", out UnitsType type));
            Assert.Equal(UnitsType.Length, type);
            Assert.Equal("90°", this.utils.InvConstExpressionToRevit(Math.PI / 2, "deg", out type));
            Assert.Equal(UnitsType.Angle, type);
            Assert.Equal("3", this.utils.InvConstExpressionToRevit(3, "ul", out type));
            Assert.Equal(UnitsType.Unitless, type);
            Assert.Equal(UnitsType.Area, this.utils.InvUnitsToUnitType("in^2"));
            Assert.Equal(UnitsType.Unknown, this.utils.InvUnitsToUnitType("l/s"));
            foreach (UnitsType known in new[] { UnitsType.Length, UnitsType.Area, UnitsType.Volume, UnitsType.Angle, UnitsType.Mass, UnitsType.Unitless })
            {
                Assert.Equal(known, this.utils.InvUnitsToUnitType(this.utils.InvSymbolForInvDatabaseUnits(known)));
            }
        }

        [Fact]
        public void DatabaseValuesConvertToRevitStandardUnits()
        {
            Assert.Equal(1.0, this.utils.InvDatabaseUnitsToRevitStandardUnits(30.48, UnitsType.Length), 9);
            Assert.Equal(1.0, this.utils.InvDatabaseUnitsToRevitStandardUnits(929.0304, UnitsType.Area), 9);
            Assert.Equal(1.0, this.utils.InvDatabaseUnitsToRevitStandardUnits(28316.846592, UnitsType.Volume), 9);
            Assert.Equal(Math.PI, this.utils.InvDatabaseUnitsToRevitStandardUnits(Math.PI, UnitsType.Angle));
            Assert.Equal(2.0, this.utils.InvDatabaseUnitsToRevitStandardUnits(2.0, UnitsType.Mass));
        }
    }
}
