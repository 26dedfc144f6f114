namespace Meltalix.Data.Interfaces
{
    public static class ProgramFkExtensions
    {
        /// <summary>
        /// Reads a public property of the program instance by name; lists that only some programs
        /// hold are read this way. A missing property gives default(T).
        /// </summary>
        public static T GetPropertyValue<T>(this IProgramFKClass program, string propertyName)
        {
            var prop = program.GetType().GetProperty(propertyName);
            return prop != null ? (T)prop.GetValue(program) : default(T);
        }
    }
}
