/*
 * Holds the shared matchers that LabelText reads: the token start characters and the
 * placeholder-description regex.
 */
namespace Telemetry
{
	using System;
	using System.Buffers;
	using System.Diagnostics;
	using System.Text.RegularExpressions;

	internal static class LabelTextCache
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly SearchValues<char> TokenStartChars = SearchValues.Create("%#@\\");

		/// <summary>
		/// Each match operation is limited to 100 ms, after which a RegexMatchTimeoutException is
		/// thrown.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly Regex DescriptionRegex = new Regex("%(\\d{1,9})\\s*=\\s*(.*?)[\\s,;]*(?=[,;]\\s*%\\d{1,9}\\s*=|$)", RegexOptions.Compiled | RegexOptions.Singleline, TimeSpan.FromMilliseconds(100.0));

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int InitFlag;
	}
}
