namespace CalreVik.Framework.CustomType
{
    /// <summary>
    /// A date after which something (a licence, a task) is expired
    /// </summary>
    public class ExpirationDate : IFormattable
    {
        public ExpirationDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }

        public bool IsExpired => DateTime.Now > Date;

        public string ToString(string format, IFormatProvider formatProvider) => Date.ToString(format, formatProvider);

        public override string ToString() => Date.ToString();
    }
}
