// Part of the stand-in for the FDT container runtime: the filter and sort expressions of the catalog
// queries, e.g. "Type = 'CommunicationDTM'", "ProtocolID = '{guid}' AND Name = 'x'" and "Name ASC".
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Applies a catalog filter (conditions <c>Field = 'value'</c> joined by AND, compared ignoring case
    /// and braces of GUIDs) and a sort (<c>Field ASC|DESC</c>) to catalog rows.
    /// </summary>
    internal static class CatalogQuery
    {
        private static readonly Regex Condition = new Regex(@"(\w+)\s*=\s*'((?:[^']|'')*)'");

        public static IEnumerable<T> Apply<T>(IEnumerable<T> rows, string filterExpression, string sort, Func<T, string, string> field)
        {
            IEnumerable<T> result = rows;
            if (!string.IsNullOrWhiteSpace(filterExpression))
            {
                MatchCollection conditions = Condition.Matches(filterExpression);
                if (conditions.Count == 0)
                {
                    throw new ArgumentException("Unsupported filter expression: " + filterExpression, "filterExpression");
                }

                foreach (Match condition in conditions)
                {
                    string name = condition.Groups[1].Value;
                    string value = Normalize(condition.Groups[2].Value.Replace("''", "'"));
                    result = result.Where(row => Normalize(field(row, name)) == value).ToList();
                }
            }

            if (!string.IsNullOrWhiteSpace(sort))
            {
                string[] parts = sort.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Func<T, string> key = row => field(row, parts[0]) ?? string.Empty;
                result = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase)
                    ? result.OrderByDescending(key, StringComparer.OrdinalIgnoreCase)
                    : result.OrderBy(key, StringComparer.OrdinalIgnoreCase);
            }

            return result.ToList();
        }

        private static string Normalize(string value)
        {
            return (value ?? string.Empty).Trim().Trim('{', '}').ToUpperInvariant();
        }
    }
}
