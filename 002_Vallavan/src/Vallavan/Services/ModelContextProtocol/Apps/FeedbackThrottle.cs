/*
 * Rate-limits feedback submissions for one server session and refuses repeats, returning an F#
 * Result whose Error text explains any refusal. CheckAndRecord runs wholly under one lock. It
 * prunes hour-old entries, then applies a lifetime cap, an hourly cap, a minimum gap and a
 * duplicate check. It records the submission only when all of these pass.
 */
namespace Vallavan.Services.ModelContextProtocol.Apps;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Core;

[Serializable]
public sealed class FeedbackThrottle : IFeedbackThrottle
{
    internal TimeProvider timeProvider;
    internal Lock gate = new Lock();
    internal Queue<DateTime> recent = new Queue<DateTime>();
    internal Queue<Tuple<string, DateTime>> recentDigests = new Queue<Tuple<string, DateTime>>();
    internal int totalAccepted;

    public FeedbackThrottle(TimeProvider timeProvider)
    {
        this.timeProvider = timeProvider;
    }

    internal string Digest(SubmitMcpFeedbackRequest request)
    {
        // Joins kind, name, outcome and comment with the U+001F unit separator and hashes them as
        // uppercase hex SHA-256. A null name or comment counts as empty, and intent, rating and
        // the other fields do not change the digest.
        var normalized =
            string.Join(
                "\u001f",
                new[]
                {
                    request.subjectKind.ToString(),
                    request.subjectName ?? "",
                    request.outcome.ToString(),
                    request.comment ?? ""
                });

        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(normalized)));
    }

    FSharpResult<Unit, string> IFeedbackThrottle.CheckAndRecord(SubmitMcpFeedbackRequest request)
    {
        lock (gate)
        {
            var now = timeProvider.GetUtcNow().UtcDateTime;

            // Both queues are in time order, so popping from the head until the head is under an
            // hour old prunes the window. An entry exactly one hour old is dropped.
            while (recent.Count > 0 && (now - recent.Peek()).TotalHours >= 1.0)
                recent.Dequeue();

            while (recentDigests.Count > 0 && (now - recentDigests.Peek().Item2).TotalHours >= 1.0)
                recentDigests.Dequeue();

            const double minIntervalSeconds = 15.0;

            // Checks run in this order: 50 accepts per session, 10 per rolling hour, 15 seconds
            // since the newest accept, then the duplicate digest. A rejection records nothing.
            if (totalAccepted >= 50)
                return FSharpResult<Unit, string>.NewError($"Feedback rate limit reached for this server session ({50.ToString(CultureInfo.InvariantCulture)} submissions). Restart the MCP server to send more.");

            if (recent.Count >= 10)
                return FSharpResult<Unit, string>.NewError($"Too many feedback submissions in the last hour ({10.ToString(CultureInfo.InvariantCulture)}). Please wait before sending more.");

            if (recent.Count > 0)
            {
                var recentArray = recent.ToArray();
                // The queue tail is the newest accept. For example, a last accept at t=0 s and now
                // at t=10 s gives 10 s, which is below 15, so the submission is refused.
                var last = recentArray[recentArray.Length - 1];
                if ((now - last).TotalSeconds < minIntervalSeconds)
                    return FSharpResult<Unit, string>.NewError($"Please wait at least {((int)minIntervalSeconds).ToString(CultureInfo.InvariantCulture)} seconds between feedback submissions.");
            }

            var digest = Digest(request);

            if (recentDigests.Any(entry => entry.Item1 == digest))
                return FSharpResult<Unit, string>.NewError("This feedback looks identical to a recent submission and was not sent again.");

            recent.Enqueue(now);
            recentDigests.Enqueue(new Tuple<string, DateTime>(digest, now));
            totalAccepted = totalAccepted + 1;
            return FSharpResult<Unit, string>.NewOk(null);
        }
    }

    void IFeedbackThrottle.ResetForTesting()
    {
        lock (gate)
        {
            recent.Clear();
            recentDigests.Clear();
            totalAccepted = 0;
        }
    }
}
