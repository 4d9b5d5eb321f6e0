/*
 * Builds a table of exit codes once, from every PrismCmdExit value, and exposes it through
 * PrismCmdExitCodes. ExitCodeTexts fills its fields in its static constructor, which calls back
 * into GetExitCodeDescription for each value's text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using CommandDefinitions;

namespace Vallavan.PrismCmd
{
    public static class PrismCmdExitCodes
    {
        /// Formatted exit-code table (code + description)
        public static string helpText => ExitCodeTexts.HelpText;

        internal static string GetExitCodeDescription(PrismCmdExit c)
        {
            // The value's name selects its enum field, and the Description attribute is read from
            // that field, so the value must be a named member.
            var attr = typeof(PrismCmdExit).GetField(c.ToString()).GetCustomAttribute<DescriptionAttribute>();
            return attr != null ? attr.Description : c.ToString();
        }

        internal static string ExitCodeListText => ExitCodeTexts.ExitCodeListText;

        internal static PrismCmdExit[] ExitCodeValues => ExitCodeTexts.ExitCodeValues;
    }
}

namespace CommandDefinitions
{
    using Vallavan.PrismCmd;

    internal static class ExitCodeTexts
    {
        internal static readonly string HelpText;
        internal static readonly string ExitCodeListText;
        internal static readonly PrismCmdExit[] ExitCodeValues;

        static ExitCodeTexts()
        {
            ExitCodeValues = Enum.GetValues<PrismCmdExit>();
            // Sorted by integer value, each row pads the code to width four, so code 3 becomes two
            // spaces, "   3", then two spaces and the description.
            ExitCodeListText = string.Join(
                "\n",
                ExitCodeValues
                    .OrderBy(c => (int)c)
                    .Select(c => $"  {(int)c,4}  {PrismCmdExitCodes.GetExitCodeDescription(c)}"));
            HelpText = $"Exit codes:\n{ExitCodeListText}";
        }
    }
}
