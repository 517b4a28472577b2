/*
 * Holds content header names with their values, plus a separate ContentType that is not stored as
 * a dictionary entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
    public class ContentHeaderCollection : Dictionary<string, IEnumerable<string>>
    {
        public string ContentType { get; set; }

        public void Add(string name, string value)
        {
            // Wraps the single value in a one-element array. A repeated name throws, as
            // Dictionary.Add does.
            base.Add(name, new[] { value });
        }

        public void Add(string name, params string[] values)
        {
            base.Add(name, values.AsEnumerable());
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            foreach(var key in this.Keys)
            {
                var values = this[key];
                var valuesDescription = string.Join(", ", values);
                // Writes one line per header with its values joined by commas, for example "Key:
                // X-A, Values: 1, 2".
                sb.AppendLine($"Key: {key}, Values: {valuesDescription}");
            }

            return sb.ToString();
        }
    }
}
