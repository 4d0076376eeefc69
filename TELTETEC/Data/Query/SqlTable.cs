namespace TELTETEC.Data.Query
{
    /// <summary>
    /// A table named in a query.
    /// </summary>
    public class SqlTable
    {
        public SqlTable(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
