using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

using Parameter = Autodesk.Inventor.RFATranslator.Translate.Component.Parameter;
using UnitsType = Autodesk.Inventor.RFATranslator.Translate.Component.Parameter.UnitsType;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Unit and expression conversion from Inventor (database units cm, rad, kg) to Revit
    /// (standard units ft, rad, kg; formula syntax).
    /// </summary>
    internal class ParameterUtils : IParameterUtils
    {
        /// <summary>
        /// A number with the unit written after it, or a name with "(" after it when it is a function.
        /// </summary>
        private static readonly Regex TokenRegex = new Regex(
            @"(?<number>(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?)(?:\s*(?<unit>[A-Za-z]+(?:\^\d)?(?:/[A-Za-z]+(?:\^\d)?)?)(?!\w))?|(?<name>[A-Za-z_]\w*)(?<call>\s*\()?");

        private static readonly Dictionary<string, string> RevitNames = new Dictionary<string, string>
        {
            ["PI"] = "pi()", ["E"] = "exp(1)", ["ceil"] = "roundup", ["floor"] = "rounddown"
        };

        private static readonly string[] LengthUnits = { "micron", "mm", "cm", "m", "km", "mil", "in", "ft", "yd", "mile", "nmi" };

        private UnitsOfMeasure _unitsOfMeasure;

        public ParameterUtils(UnitsOfMeasure unitsOfMeasure)
        {
            _unitsOfMeasure = unitsOfMeasure;
        }

        public string InvSymbolForInvDatabaseUnits(UnitsType eUnitsType) => eUnitsType switch
        {
            UnitsType.Length => "cm",
            UnitsType.Area => "cm^2",
            UnitsType.Volume => "cm^3",
            UnitsType.Angle => "rad",
            UnitsType.Mass => "kg",
            UnitsType.Unknown => "",
            _ => "ul"
        };

        /// <summary>
        /// Length units, their squares and cubes, angle, mass and unitless; any other is Unknown.
        /// </summary>
        public UnitsType InvUnitsToUnitType(string units)
        {
            string[] parts = units.Split('^');
            if (LengthUnits.Contains(parts[0]))
            {
                return parts.Length == 1 ? UnitsType.Length : parts[1] == "2" ? UnitsType.Area : parts[1] == "3" ? UnitsType.Volume : UnitsType.Unknown;
            }
            return units switch
            {
                "deg" or "rad" or "grad" => UnitsType.Angle,
                "g" or "kg" or "lbmass" or "ozmass" or "slug" => UnitsType.Mass,
                "ul" => UnitsType.Unitless,
                _ => UnitsType.Unknown
            };
        }

        /// <summary>
        /// Lengths, areas and volumes go from cm to ft; angles (rad) and masses (kg) stay.
        /// </summary>
        public double InvDatabaseUnitsToRevitStandardUnits(double inputValue, UnitsType eUnitsType) =>
            inputValue * Math.Pow(Units.CentimeterToFoot(1.0), eUnitsType switch
            {
                UnitsType.Length => 1,
                UnitsType.Area => 2,
                UnitsType.Volume => 3,
                _ => 0
            });

        /// <summary>
        /// Writes units, constants, functions and argument separators the Revit way, for example
        /// "2 ul * d0 + 90 deg" as "2 * d0 + 90°" and "ceil(PI; 2 in)" as "roundup(pi(), 2\")".
        /// </summary>
        public string InvExpressionToRevit(string inputExpression) =>
            TokenRegex.Replace(inputExpression.Replace(';', ','), match => match.Groups["name"].Success
                ? RevitNames.GetValueOrDefault(match.Groups["name"].Value, match.Groups["name"].Value) + match.Groups["call"].Value
                : RevitQuantity(match.Groups["number"].Value, match.Groups["unit"].Value));

        /// <summary>
        /// inputValue is in database units, inputUnits the parameter's units, for example 1 and
        /// "mm" give "1 cm" and Length.
        /// </summary>
        public string InvConstExpressionToRevit(double inputValue, string inputUnits, out UnitsType eUnitsType)
        {
            eUnitsType = this.InvUnitsToUnitType(inputUnits);
            return this.InvExpressionToRevit((inputValue.ToString(CultureInfo.InvariantCulture) + " " + this.InvSymbolForInvDatabaseUnits(eUnitsType)).Trim());
        }

        /// <summary>
        /// True when a name other than a function or a constant appears.
        /// </summary>
        public bool HasDrivenByParameters(string inputExpression) =>
            TokenRegex.Matches(inputExpression).Any(match => match.Groups["name"].Success && !match.Groups["call"].Success &&
                match.Groups["name"].Value != "PI" && match.Groups["name"].Value != "E");

        public object GetValueFromExpression(string inputExpression, UnitsTypeEnum unitsType) =>
            _unitsOfMeasure.GetValueFromExpression(inputExpression, unitsType);

        private static string RevitQuantity(string number, string unit) => unit switch
        {
            "" or "ul" => number,
            "deg" => number + "°",
            "rad" => (double.Parse(number, CultureInfo.InvariantCulture) * 180.0 / Math.PI).ToString("G15", CultureInfo.InvariantCulture) + "°",
            "in" => number + "\"",
            "ft" => number + "'",
            _ => number + " " + (unit.StartsWith("l/") ? "L" + unit.Substring(1) : unit).Replace("^2", "²").Replace("^3", "³")
        };
    }
}
