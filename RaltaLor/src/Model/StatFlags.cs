/*
 * A named boolean flag. CreateFlags builds one with both values set in a single call.
 */
namespace RaltaLor.Model
{
    public class StatFlags
    {
        public static StatFlags CreateFlags(string name, bool value)
        {
            return new StatFlags() { Name = name, Flag = value };
        }

        public string Name { get; set; }

        public bool Flag { get; set; }
    }
}
