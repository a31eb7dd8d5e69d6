/*
 * Holds the greeting type names as shared strings and checks whether a given name matches one of
 * them, ignoring case.
 */
using System;

namespace DordaRa
{ 
    public static class UnityGreetingType
    {
        public static string Standard = "Standard";
        /// <summary>
        /// The stored name has a space, but IsValidGreeting also accepts the unspaced form
        /// "OffHours".
        /// </summary>
        public static string OffHours = "Off Hours";
        public static string Alternate = "Alternate";
        public static string Busy = "Busy";
        public static string Holiday = "Holiday";
        public static string Internal = "Internal";
        public static string Error = "Error";

        public static bool IsValidGreeting(string pGreeting)
        {
            // Each test compares with invariant culture and ignores case, so "busy" or "HOLIDAY"
            // pass while "Holidays" fails; a null argument throws NullReferenceException, since
            // Equals is called on it.
            return pGreeting.Equals(UnityGreetingType.Standard, StringComparison.InvariantCultureIgnoreCase) ||
                   pGreeting.Equals(UnityGreetingType.OffHours, StringComparison.InvariantCultureIgnoreCase) ||
                    pGreeting.Equals("OffHours",StringComparison.InvariantCultureIgnoreCase) ||
                   pGreeting.Equals(UnityGreetingType.Alternate, StringComparison.InvariantCultureIgnoreCase) ||
                   pGreeting.Equals(UnityGreetingType.Busy, StringComparison.InvariantCultureIgnoreCase) ||
                   pGreeting.Equals(UnityGreetingType.Holiday, StringComparison.InvariantCultureIgnoreCase) ||
                   pGreeting.Equals(UnityGreetingType.Internal, StringComparison.InvariantCultureIgnoreCase) ||
                   pGreeting.Equals(UnityGreetingType.Error, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
