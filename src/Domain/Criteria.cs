namespace Cylaza.Mediware.CAS.Domain
{
    // The WHERE clause of a query, built one condition at a time from SQL text.
    public class Criteria
    {
        public string WhereClause { get; private set; } = "";

        // Adds "field operator value", joined to the conditions before it by joiner ("AND", "OR"; "" for the first).
        // The value of an IN is a list, such as "'D01','D02'".
        public void Add(string field, string op, string value, string joiner)
        {
            if (op.Trim().ToUpperInvariant() == "IN")
                value = "(" + value + ")";
            WhereClause = (WhereClause + " " + joiner + " " + field + " " + op + " " + value).Trim();
        }
    }
}
