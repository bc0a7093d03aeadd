/// <summary>
/// The parameter handed to a window when it opens.
/// </summary>
public class Params
{
    public class Param
    {
        private readonly object value;

        public Param(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// The value as a number; a number given as text is read too.
        /// </summary>
        public int GetInt()
        {
            return System.Convert.ToInt32(value);
        }
    }

    public static class Factory
    {
        public static Param Create(object value)
        {
            return new Param(value);
        }
    }
}
