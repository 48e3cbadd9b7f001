/*
 * Defines equality for FormatItemKeyPress values as matching modifier flags, level and value, for
 * use by hashed collections.
 */
using System.Collections.Generic;

namespace RaltaLor.FormatItem
{
    sealed class FormatItemKeyPressComparer : IEqualityComparer<FormatItemKeyPress>
    {
        private static FormatItemKeyPressComparer _instance;

        /// <summary>
        /// Private, so Instance is the only source of a comparer.
        /// </summary>
        private FormatItemKeyPressComparer() { }

        public static FormatItemKeyPressComparer Instance
        {
            get
            {
                // Created on first access, then reused.
                if (_instance == null)
                {
                    _instance = new FormatItemKeyPressComparer();
                }
                return _instance;
            }
        }

        public bool Equals(FormatItemKeyPress lhs, FormatItemKeyPress rhs)
        {
            return lhs.Alt == rhs.Alt && lhs.Control == rhs.Control && lhs.Shift == rhs.Shift && lhs.Windows == rhs.Windows && lhs.Level == rhs.Level && lhs.Value == rhs.Value;
        }

        public int GetHashCode(FormatItemKeyPress o)
        {
            // Multiplication binds before XOR, so each field's hash is scaled by its own factor;
            // the fields match Equals, so equal key presses hash alike.
            return o.Alt.GetHashCode() * 17 ^ o.Control.GetHashCode() * 13 ^ o.Shift.GetHashCode() * 11 
                ^ o.Windows.GetHashCode() * 7 ^ o.Level.GetHashCode() * 3 ^ o.Value.GetHashCode();
        }
    }
}
