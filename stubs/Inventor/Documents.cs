// Stands in for the CAD host's API: documents, definitions, parameters, properties, assets and collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Inventor
{
    // Base of the host's collections: 1-based item access, enumerable, filled with Add.
    public class HostCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        public int Count => this.items.Count;
        public T this[int index] => this.items[index - 1];
        public void Add(T item) => this.items.Add(item);
        public IEnumerator<T> GetEnumerator() => this.items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public class ObjectCollection : HostCollection<object> { }
    public class Parameters : HostCollection<Parameter> { }
    public class DerivedAssemblyComponents : HostCollection<DerivedAssemblyComponent> { }

    public class Document
    {
        public InventorServer Parent { get; set; }
        public string FullFileName { get; set; }
        public string DisplayName => System.IO.Path.GetFileName(this.FullFileName);
        public PropertySets PropertySets { get; set; } = new PropertySets();
        public UnitsOfMeasure UnitsOfMeasure { get; set; } = new UnitsOfMeasure();
        public ReferenceKeyManager ReferenceKeyManager { get; set; } = new ReferenceKeyManager();
    }

    public class PartDocument : Document
    {
        public PartComponentDefinition ComponentDefinition { get; set; } = new PartComponentDefinition();
        public Asset ActiveAppearance { get; set; }
    }

    // DataDocument is the part that holds the assembly's parameters and BIM data.
    public class AssemblyDocument : Document
    {
        public PartDocument DataDocument { get; set; }
    }

    public class PartComponentDefinition
    {
        public PartFeatures Features { get; set; } = new PartFeatures();
        public Parameters Parameters { get; set; } = new Parameters();
        public SurfaceBodies SurfaceBodies { get; set; } = new SurfaceBodies();
        public BIMComponent BIMComponent { get; set; }
        public ObjectCollection AppearanceOverridesObjects { get; set; } = new ObjectCollection();
        public ReferenceComponents ReferenceComponents { get; set; } = new ReferenceComponents();
    }

    public class ReferenceComponents
    {
        public DerivedAssemblyComponents DerivedAssemblyComponents { get; set; } = new DerivedAssemblyComponents();
    }

    public class DerivedAssemblyComponent
    {
        public string Name { get; set; }
        public ReferenceFeatures ReferenceFeatures { get; set; } = new ReferenceFeatures();
    }

    /// <summary>
    /// This has no members here, unlike the host's ReferenceKeyManager, which creates and resolves
    /// reference keys.
    /// </summary>
    public class ReferenceKeyManager { }

    // Value and ModelValue are in database units (cm, rad); Units names the unit of Expression.
    public class Parameter
    {
        public string Name { get; set; }
        /// <summary>
        /// Setting Expression here does not evaluate it or change Value or ModelValue, unlike the
        /// host, where the expression drives the value, so callers must set all three to agree.
        /// </summary>
        public string Expression { get; set; }
        public string Units { get; set; }
        public object Value { get; set; }
        public double ModelValue { get; set; }
    }

    public class ModelParameter : Parameter { }

    public class PropertySets : HostCollection<PropertySet>
    {
        public PropertySet this[string name] => this.First(s => s.Name == name);
    }

    public class PropertySet : HostCollection<Property>
    {
        public string Name { get; set; }
        public Property this[string name] => this.First(p => p.Name == name);
    }

    public class Property
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public object Value { get; set; }
        public string Expression => Convert.ToString(this.Value, CultureInfo.InvariantCulture);
    }

    public class UnitsOfMeasure
    {
        public UnitsTypeEnum LengthUnits { get; set; } = UnitsTypeEnum.kCentimeterLengthUnits;
        public UnitsTypeEnum AngleUnits { get; set; } = UnitsTypeEnum.kDegreeAngleUnits;

        // Value of "number [unit]" in database units (cm, rad); a bare number is taken in unitsType.
        public object GetValueFromExpression(string expression, UnitsTypeEnum unitsType)
        {
            // Only a single number with an optional unit from the list below is accepted, so an
            // expression the host can evaluate, such as "d0 * 2" or "5 mm + 1 cm", throws
            // ArgumentException here.
            Match m = Regex.Match(expression, @"^\s*([-+]?[0-9.]+(?:[eE][-+]?[0-9]+)?)\s*(\S*)\s*$");
            if (!m.Success) throw new ArgumentException("Cannot evaluate the expression: " + expression);
            double factor = m.Groups[2].Length == 0 ? this.Factor(unitsType) : m.Groups[2].Value switch
            {
                "mm" => 0.1, "cm" => 1, "m" => 100, "in" => 2.54, "ft" => 30.48, "deg" => Math.PI / 180, "rad" => 1, "ul" => 1,
                _ => throw new ArgumentException("Unknown unit: " + m.Groups[2].Value)
            };
            return double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * factor;
        }

        private double Factor(UnitsTypeEnum unitsType) => unitsType switch
        {
            UnitsTypeEnum.kDefaultDisplayLengthUnits => this.Factor(this.LengthUnits),
            UnitsTypeEnum.kDefaultDisplayAngleUnits => this.Factor(this.AngleUnits),
            UnitsTypeEnum.kMillimeterLengthUnits => 0.1,
            UnitsTypeEnum.kMeterLengthUnits => 100,
            UnitsTypeEnum.kInchLengthUnits => 2.54,
            UnitsTypeEnum.kFootLengthUnits => 30.48,
            UnitsTypeEnum.kDegreeAngleUnits => Math.PI / 180,
            _ => 1
        };
    }

    public class Asset
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public byte[] ProteinAsset { get; set; }
        public string ReferenceLabel { get; set; }
        public void _GetProteinAsset(out byte[] binaryStream, out string referenceLabel) { binaryStream = this.ProteinAsset; referenceLabel = this.ReferenceLabel; }
    }
}
