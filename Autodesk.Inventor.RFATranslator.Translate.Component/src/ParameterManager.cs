namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Holds the part's parameters (also registered in the ElementManager) and keeps their names
    /// and formulas consistent.
    /// </summary>
    [Serializable]
    public class ParameterManager
    {
        private static readonly char[] invalidNameChars = "\\:{}[]|;<>?`~".ToCharArray();

        public List<Parameter> Parameters { get; set; } = new List<Parameter>();

        public void AddParameter(Parameter parameter)
        {
            this.Parameters.Add(parameter);
        }

        /// <summary>
        /// Parses each formula and adds the formula's parameter as a dependent of every parameter
        /// whose name it uses.
        /// </summary>
        public void ResolveDependents()
        {
            Dictionary<string, Parameter> byName = new Dictionary<string, Parameter>();
            foreach (Parameter parameter in this.Parameters.Where(p => p.Name != null))
            {
                byName.TryAdd(parameter.Name, parameter);
            }
            foreach (Parameter parameter in this.Parameters.Where(p => p.IsFormulaExpression && (p.Expression != null)))
            {
                foreach (Match match in Regex.Matches(parameter.Expression, @"[^\W\d]\w*"))
                {
                    if (byName.TryGetValue(match.Value, out Parameter referenced) && (referenced != parameter))
                    {
                        referenced.AddDependent(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// Drops characters a family parameter name cannot hold, names an emptied one "Parameter",
        /// makes names unique with an index and renames the references in the dependents' formulas.
        /// </summary>
        public void NormalizeParameterNames()
        {
            HashSet<string> used = new HashSet<string>();
            foreach (Parameter parameter in this.Parameters)
            {
                string oldName = parameter.Name;
                string name = string.Concat((oldName ?? string.Empty).Where(c => !invalidNameChars.Contains(c))).Trim();
                if (name.Length == 0)
                {
                    name = "Parameter";
                }
                if (used.Contains(name))
                {
                    name = this.GetIndexedName(name, n => used.Contains(n) || this.Parameters.Any(p => p.Name == n));
                }
                parameter.Name = name;
                used.Add(name);
                if ((oldName == null) || (oldName == name))
                {
                    continue;
                }
                Regex reference = new Regex(@"(?<!\w)" + Regex.Escape(oldName) + @"(?!\w)");
                foreach (Parameter dependent in this.Parameters.Where(p => parameter.Dependents.Contains(p.Id) && p.IsFormulaExpression && (p.Expression != null)))
                {
                    dependent.Expression = reference.Replace(dependent.Expression, name.Replace("$", "$$"));
                }
            }
        }

        /// <summary>
        /// Returns baseName, or baseName with the lowest index from 1, that no parameter holds yet.
        /// </summary>
        public string GetValidParameterNameWithIndex(string baseName)
        {
            if (!this.Parameters.Any(p => p.Name == baseName))
            {
                return baseName;
            }
            return this.GetIndexedName(baseName, n => this.Parameters.Any(p => p.Name == n));
        }

        private string GetIndexedName(string baseName, Func<string, bool> isUsed)
        {
            for (int index = 1; index <= this.Parameters.Count + 1; index++)
            {
                if (!isUsed(baseName + index))
                {
                    return baseName + index;
                }
            }
            throw new ApplicationException("No valid parameter name with index for " + baseName);
        }
    }
}
